namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  /// <summary>
  /// Defeat: the skeleton moves back by DefeatZOffset and fades out over DefeatFadeDuration.
  /// </summary>
  public class RunningEnemyStateDefeat : RunningEnemyState
  {
    public override void StateActivated()
    {
      base.StateActivated();
      var options = Controller.Behavior.Options.InternalOptions;
      options.EnemySkeleton.AbsolutePosition -= new Moon.Framework.Mathematics.Vector(0, 0, options.DefeatZOffset);
      EnemyAnimationHelper.FadeEnemy(options.EnemySkeleton, options.DefeatFadeDuration);
    }
  }
}
