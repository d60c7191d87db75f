using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Enemies
{
    /// <summary>
    /// A block in the player's way (an obstacle the player's front ray casts meet) that breaks
    /// after a number of player attacks: its body goes and it fades out.
    /// </summary>
    public class BarricadeBehavior : EnemyBehaviorBase<BarricadeBehaviorSharedOptions, BarricadeBehaviorInternalOptions>
    {
        private int _hits;
        /// <summary>
        /// The attack counted last: an attack's event is seen on each frame it lasts. The superpower's
        /// touch (index -1) counts on each frame it lasts.
        /// </summary>
        private int _attackIndex = -1;
        private ISoundSource _soundDamage;
        private ISoundSource _soundDefeat;

        public bool IsBroken => _hits <= 0;

        public override void OnLoad(LoadArgs e)
        {
            var options = Options.InternalOptions;
            _hits = options.Hits;
            _soundDamage = SoundSourceFactory.CreateSoundSource(options.SoundSourceDamage);
            _soundDefeat = SoundSourceFactory.CreateSoundSource(options.SoundSourceDefeat);
            float w = options.Width / 2, h = options.Height / 2;
            Sender.AddPolygonFixture("_barricade", new List<Vector> { new Vector(-w, -h), new Vector(w, -h), new Vector(w, h), new Vector(-w, h) },
                ObjectCategory.LeftRightObstacle, ObjectCategory.Player, true);
            Sender.CreateCollider();
        }

        public override void HandleDamage()
        {
            var attack = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerCirlceAttack>(this);
            if (IsBroken || attack.AttackIndex >= 0 && attack.AttackIndex == _attackIndex)
                return;
            _attackIndex = attack.AttackIndex;
            _hits--;
            if (!IsBroken)
            {
                _soundDamage?.Play();
                return;
            }
            _soundDefeat?.Play();
            Scene.GetWorld().RemoveBody(Sender.PhisicalBody);
            Sender.AlphaAnimation.SetAlpha(0, Options.InternalOptions.DefeatFadeDuration);
            Sender.AlphaAnimation.Start();
        }
    }
}
