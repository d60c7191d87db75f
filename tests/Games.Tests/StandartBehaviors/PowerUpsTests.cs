/*
 * Checks the magnet, superpower and heart power-ups by placing each at the origin, adding the
 * player body 10 away after one frame, and stepping frames of 0.02 s. Results are read as events
 * through the scene's BehaviorEventsManager. Listen gives null while the event under test has not
 * been seen, so activation and deactivation timing is checked by when that result stops being
 * null.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.PowerUps;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class PowerUpsTests
    {
        private readonly Stage _stage = new Stage();

        private T Listen<T>() where T : class
        {
            return _stage.Scene.BehaviorEventsManager.ListenEvent<T>(this);
        }

        /// <summary>
        /// The power-up <paramref name="key"/> at the origin, with the player placed on it after
        /// a frame.
        /// </summary>
        private VisualObject PickedByThePlayer(string key)
        {
            var powerUp = _stage.Create(key, Vector.Empty);
            _stage.Frames(1);
            _stage.Player(new Vector(10, 0));
            return powerUp;
        }

        [Fact]
        public void MagnetSwitchesOnWithItsRangeOnceInItsSlotAndOffAfterItsTimeout()
        {
            var magnet = PickedByThePlayer("StandartBehaviors.Strongmen.PowerUps.MagnetBehavior");
            var options = Stage.Options<MagnetBehaviorSharedOption>(magnet).InternalOptions;
            options.Range = 300;
            options.Timeout = 1;
            // After 11 frames (0.22 s) from placement no activation is expected yet; by 36 frames
            // (0.72 s) it must have fired with range 300.
            _stage.Frames(10);
            Assert.Null(Listen<EventDataMagnetActivated>());

            _stage.Frames(25);
            Assert.Equal(300, Listen<EventDataMagnetActivated>().Range);
            // With a 1 s timeout there is no deactivation at 0.72 s, but there must be one by 1.72
            // s, 50 frames later.
            Assert.Null(Listen<EventDataMagnetDeactivated>());
            _stage.Frames(50);
            Assert.NotNull(Listen<EventDataMagnetDeactivated>());
        }

        [Fact]
        public void SuperpowerSpeedsThePlayerUpOnceInItsSlotUntilItsTimeout()
        {
            var superpower = PickedByThePlayer("StandartBehaviors.Strongmen.PowerUps.SuperpowerBehavior");
            var options = Stage.Options<SuperpowerBehaviorSharedOption>(superpower).InternalOptions;
            options.SpeedMultiply = 2;
            options.Timeout = 1;
            // 36 frames, 0.72 s, after placement the multiplier of 2 must have been reported; 50
            // more frames pass the 1 s timeout.
            _stage.Frames(35);
            Assert.Equal(2, Listen<EventDataSuperpowerActivated>().VelocityScale);
            Assert.Null(Listen<EventDataSuperpowerDeactivated>());

            _stage.Frames(50);
            Assert.NotNull(Listen<EventDataSuperpowerDeactivated>());
        }

        [Fact]
        public void HeartIsPickedOnlyByAHurtPlayer()
        {
            // At health 1 the first heart, at the origin, must not be picked.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerHealth { Health = 1 });
            PickedByThePlayer("StandartBehaviors.Strongmen.PowerUps.HealthBehavior");
            _stage.Frames(5);
            Assert.Null(Listen<EventDataHealthPicked>());

            _stage.Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerHealth { Health = 0.5f });
            // A second heart at 500, away from the first player body, is tried once health drops
            // to 0.5, and picking it must start its scale animation.
            var heart = _stage.Create("StandartBehaviors.Strongmen.PowerUps.HealthBehavior", new Vector(500, 0));
            _stage.Frames(1);
            _stage.Player(new Vector(500, 0));
            _stage.Frames(5);
            Assert.NotNull(Listen<EventDataHealthPicked>());
            Assert.True(heart.ScaleAnimation.Executing);
        }
    }
}
