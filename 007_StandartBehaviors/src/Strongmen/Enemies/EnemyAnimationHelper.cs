using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen
{
    public static class EnemyAnimationHelper
    {
        /// <summary>
        /// Fades a defeated enemy's skeleton out over <paramref name="duration"/> seconds.
        /// </summary>
        public static void FadeEnemy(Skeleton skeleton, float duration)
        {
            if (skeleton == null)
                return;
            skeleton.AlphaAnimation.SetAlpha(0, duration);
            skeleton.AlphaAnimation.Start();
        }
    }
}
