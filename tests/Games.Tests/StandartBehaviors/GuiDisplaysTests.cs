/*
 * Checks the Strongmen GUI displays, each on a fresh Stage: the level timer, the progress bar, the
 * power-up slots and the timeout text. Rise raises event data on the scene's event manager, which
 * is how these displays learn about the player, the chaser and power-ups between frames.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using StandartBehaviors.Strongmen;
using StandartBehaviors.Strongmen.Gui;
using Xunit;

namespace Games.Tests.StandartBehaviors
{
    [Collection("StandartBehaviors")]
    public class GuiDisplaysTests
    {
        private readonly Stage _stage = new Stage();

        private void Rise<T>(T data)
        {
            _stage.Scene.BehaviorEventsManager.RiseEvent(data);
        }

        [Fact]
        public void LevelTimerShowsAndSharesTheTimeSinceTheLevelStarted()
        {
            var timer = _stage.Create("StandartBehaviors.Strongmen.Gui.GuiTimerBegavior", Vector.Empty);
            SharedData.LevelTime = 99;
            // A zero-length first frame resets the shared level time from 99 to 0.
            _stage.Frames(1, 0);
            Assert.Equal(0, SharedData.LevelTime);

            // Three half-second frames give 1.5 s, shown as minutes, seconds and hundredths:
            // 00:01.50.
            _stage.Frames(3, 0.5f);
            Assert.Equal(1.5f, SharedData.LevelTime, 3);
            Assert.Equal("00:01.50", Stage.Options<GuiTimerBegaviorSharedOptions>(timer).InternalOptions.Text.Text);
        }

        [Fact]
        public void ProgressPutsThePlayerAndTheChaserWhereTheyAreAlongThePath()
        {
            var progress = _stage.Create("StandartBehaviors.Strongmen.Gui.GuiProgressBehavior", Vector.Empty);
            var options = Stage.Options<GuiProgressBehaviorSharedOptions>(progress).InternalOptions;
            options.Path.Points.AddRange(new[] { new Vector(0, 0), new Vector(400, 0) });
            _stage.Frames(1);

            Rise(new EventDataPlayerChangePosition { PathPercent = 0.5f });
            _stage.Frames(1);
            // Half-way along a path 400 long that starts at x 0 puts the indicator at x 200.
            Assert.Equal(200, options.Indicator.AbsolutePosition.x, 1);
            // The chaser indicator stays hidden until an enemy position arrives; 0.25 then gives x
            // 100.
            Assert.False(options.IndicatorEnemy.Visible);

            Rise(new EventDataEnemyChangePosition { PathPercent = 0.25f });
            _stage.Frames(1);
            Assert.True(options.IndicatorEnemy.Visible);
            Assert.Equal(100, options.IndicatorEnemy.AbsolutePosition.x, 1);
        }

        [Fact]
        public void PowerUpSlotsShowTheActivePowersPackedFromTheLeft()
        {
            var gui = _stage.Create("StandartBehaviors.Strongmen.Gui.GuiPowerUpsBehavior", Vector.Empty);
            var behavior = (GuiPowerUpsBehavior)gui.BehaviorInstance;
            _stage.Frames(1);
            string Shown() => string.Join(" ", behavior.Slots.Select(s => s.Visible ? s.SpriteImage : "-"));

            Rise(new EventDataMagnetActivated());
            Rise(new EventDataSuperpowerActivated());
            Rise(new EventDataMagnetActivated());
            // The slots change as each event is raised, and a second magnet while one is active
            // takes no new slot.
            Assert.Equal("magnet superpower -", Shown());
            _stage.Frames(1);
            // After a frame, the next free slot, index 2, is announced as the slot position.
            Assert.Equal(behavior.Slots[2].AbsolutePosition, _stage.Scene.BehaviorEventsManager.ListenEvent<EventDataPowerUpSlotPosition>(this).Position);

            Rise(EventDataMagnetDeactivated.Default);
            // Deactivating the magnet packs the superpower into the first slot.
            Assert.Equal("superpower - -", Shown());
        }

        [Fact]
        public void PowerUpSlotsAllTakenStillUpdate()
        {
            var gui = _stage.Create("StandartBehaviors.Strongmen.Gui.GuiPowerUpsBehavior", Vector.Empty);
            var behavior = (GuiPowerUpsBehavior)gui.BehaviorInstance;
            _stage.Frames(1);

            Rise(new EventDataMagnetActivated());
            Rise(new EventDataSuperpowerActivated());
            // A magnet with another slot name takes the third slot and leaves none free; the frame
            // after must still run.
            Rise(new EventDataMagnetActivated { SlotName = "shield" });
            _stage.Frames(1);

            Assert.Equal(3, behavior.ActualSlot);
            Assert.All(behavior.Slots, s => Assert.True(s.Visible));
        }

        [Fact]
        public void TimeoutDisplayCountsDownOnlyWhileTheTimeoutRuns()
        {
            var text = (TextItem)_stage.Create("StandartBehaviors.Strongmen.Gui.GuiTimeoutDisplay", Vector.Empty);
            Rise(new EventDataTimeout { TimeLeft = 3.25f });
            _stage.Frames(1);
            Assert.True(text.Visible);
            Assert.Equal("00:03.25", text.Text);

            // With no new timeout event, the next frame hides the text.
            _stage.Frames(1);
            Assert.False(text.Visible);
        }
    }
}
