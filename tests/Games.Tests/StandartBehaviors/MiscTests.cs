/*
 * Checks camera, ambience, lever, pit and respawn behaviours, each on a fresh Stage, since xunit
 * builds a new class instance, and so a new _stage field, for each test. Tests place helper Dummy
 * objects or the player body, step frames of 0.02 s, then check positions, visibility, enabled
 * flags or played sounds. Script calls go through a ScriptFacade over the stage's package. Sound
 * plays are observed through the static SoundSourceFactory.Played event, which is unsubscribed in
 * finally so a failing test leaves no listener behind.
 */
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.ScriptFunctions;
using StandartBehaviors.Strongmen.CameraBehaviors;
using StandartBehaviors.Strongmen.Elements.Traps;
using StandartBehaviors.Strongmen.Misc;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class MiscTests
    {
        private readonly Stage _stage = new Stage();

        [Fact]
        public void CameraScrollerMovesToTheItemAScriptNamesWithinItsLimits()
        {
            var camera = (Camera)_stage.Create("StandartBehaviors.Strongmen.CameraBehaviors.CameraScrollerBehavior", Vector.Empty);
            // The scene must use this camera for the scroller's moves to show up in
            // camera.AbsolutePosition.
            _stage.Scene.Camera = camera;
            camera.MinX = -1000;
            camera.MaxX = 1000;
            // castle lies inside the -1000 to 1000 range and far_castle lies beyond it.
            _stage.Add<Dummy>("castle", new Vector(300, 200));
            _stage.Add<Dummy>("far_castle", new Vector(5000, 0));
            _stage.Frames(1);
            var scripts = new ScriptFacade(_stage.Package);

            scripts.Call("MoveCameraToItem", new object[] { "castle" }, out _);
            _stage.Frames(120);
            // Only x follows the target: castle at (300, 200) brings the camera to (300, 0) after
            // 120 frames, 2.4 s.
            Assert.Equal(new Vector(300, 0), camera.AbsolutePosition);

            scripts.Call("MoveCameraToItem", new object[] { "far_castle" }, out _);
            _stage.Frames(120);
            // far_castle at x 5000 is past MaxX, so the camera is expected to stop at (1000, 0).
            Assert.Equal(new Vector(1000, 0), camera.AbsolutePosition);
        }

        [Fact]
        public void AmbientSoundsPlayEachSoundOfThePrefabAfterItsPause()
        {
            var ambience = _stage.Create("StandartBehaviors.Strongmen.Misc.AmbientSoundsBehavior", Vector.Empty);
            // Equal min and max periods make each pause fixed, 1 s for birds and 0.3 s for wind.
            var birds = new Dummy { Name = "birds", NativeDataModel = new NativeDataModelAmbientSound { PeriodMin = 1, PeriodMax = 1 } };
            var wind = new Dummy { Name = "wind", NativeDataModel = new NativeDataModelAmbientSound { PeriodMin = 0.3f, PeriodMax = 0.3f } };
            ambience.Childs.Add(birds);
            ambience.Childs.Add(wind);
            var played = new List<string>();
            // Only the two prefab sounds are recorded, so plays from other sources on the same
            // static event are ignored.
            System.Action<INamed> listen = source =>
            {
                if (source == birds || source == wind)
                    played.Add(source.Name);
            };
            SoundSourceFactory.Played += listen;
            try
            {
                // 60 frames are 1.2 s, and the expected order puts wind's three plays before the
                // single birds play, as their periods suggest.
                _stage.Frames(60);
            }
            finally
            {
                SoundSourceFactory.Played -= listen;
            }

            Assert.Equal(new[] { "wind", "wind", "wind", "birds" }, played);
        }

        [Fact]
        public void LeverHitByThePlayerSwitchesOnWhatItDrives()
        {
            var thorns = _stage.Create("StandartBehaviors.Strongmen.ThornsBehavior", new Vector(400, 0));
            var lever = _stage.Create("StandartBehaviors.Strongmen.Misc.TriggerBehavior", Vector.Empty);
            var options = Stage.Options<TriggerBehaviorSharedOptions>(lever);
            // The thorns are 400 away, far outside the lever's 30 radius, so only the activation
            // link can enable them.
            options.ActivationObject = thorns;
            options.InternalOptions.Radius = 30;
            var activated = options.Activated = new Event();
            _stage.Frames(1);
            Assert.False(((ThornsBehavior)thorns.BehaviorInstance).Enabled);

            // A player standing inside the radius is not expected to trip the lever by itself.
            _stage.Player(new Vector(20, 0));
            _stage.Frames(3);
            Assert.False(((ThornsBehavior)thorns.BehaviorInstance).Enabled);
            // The attack circle is centred on the player with radius 20, so it reaches x 0, where
            // the lever is, and should enable the thorns and raise Activated exactly once.
            _stage.Scene.BehaviorEventsManager.RiseEvent(new global::StandartBehaviors.Strongmen.EventDataPlayerCirlceAttack("Hero") { Center = new Vector(20, 0), Radius = 20, AttackIndex = 1 });
            _stage.Frames(1);

            Assert.True(((ThornsBehavior)thorns.BehaviorInstance).Enabled);
            Assert.Equal(1, activated.RiseCount);
        }

        [Fact]
        public void PitCollapsesOnceUnderThePlayer()
        {
            var pit = _stage.Create("StandartBehaviors.Strongmen.Misc.PitBehavior", Vector.Empty);
            var options = Stage.Options<PitBehaviorSharedOptions>(pit).InternalOptions;
            options.SensorRadius = 50;
            // Hiding the destroyed animator first means its later visibility can only come from
            // the collapse.
            options.AnimatorDestroyed.Visible = false;
            _stage.Frames(1);
            Assert.True(options.AnimatorIntact.Visible);

            // 30 from the pit lies inside the 50 sensor radius, and 40 frames (0.8 s) give the
            // collapse time to play out.
            _stage.Player(new Vector(30, 0));
            _stage.Frames(40);

            Assert.False(options.AnimatorIntact.Visible);
            Assert.True(options.AnimatorDestroyed.Visible);
            // The front object's alpha is compared to 0 at two decimal places.
            Assert.Equal(0, options.FrontObject.ColorA, 2);
        }

        [Fact]
        public void RespawnPointIsTaggedForThePlayerToFind()
        {
            var point = _stage.Create("StandartBehaviors.Strongmen.Misc.RespawnPoint", new Vector(100, 0));
            _stage.Frames(1);

            // The created sender must be the only object carrying the respawn tag.
            Assert.Equal(new[] { point }, _stage.Scene.FindObjectsByTags(new[] { RespawnPoint.RespawnPointsTag }));
        }
    }
}
