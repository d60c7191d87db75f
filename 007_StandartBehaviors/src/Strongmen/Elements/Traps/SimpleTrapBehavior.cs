/*
 * A player-touch trap: when the rectangular sensor reports contact, it plays a sound and raises
 * one damage event. While the player stays inside, a timer repeats the damage every DamagePeriod.
 * Contact and the timer callback share _timer: a new contact stops the running chain before
 * starting a fresh one. The shared options draw the sensor area in the editor.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Elements.Traps
{
    public class SimpleTrapBehavior : PrefabBehavior<SimpleTrapBehaviorSharedOptions>, ILoadBehavior
    {
        private bool _executed;
        private Sensor _sensor;
        private ISoundSource _sound;
        private Timer _timer;

        public void Load(LoadArgs e)
        {
            _executed = false;
            // The sensor sits at the object's origin (Vector.Empty offset), is sized by SizeX and
            // SizeY, and reacts only to objects in the Player category.
            _sensor = Sender.AddRectSensor("_sensor", Vector.Empty, Options.InternalOptions.SizeX,
                Options.InternalOptions.SizeY, ObjectCategory.Player);
            _sensor.Contact = Contact;
            Sender.CreateCollider();

            _sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);
        }

        /// <summary>
        /// With DamagePeriod 0.5 and the player still inside, damage fires on contact, again after
        /// 0.5, and so on until the sensor goes inactive.
        /// </summary>
        private void Damage()
        {
            _sound.Play();

            Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerDamageContact(Sender.Name));

            // A period of zero or less means one hit per contact, with no repeat timer.
            if (Options.InternalOptions.DamagePeriod <= 0f) return;

            _timer = Timer.StartTimer(Sender.Scene, (s, e) =>
            {
                // A null _timer marks the chain as cancelled; a superseded timer is stopped by
                // Contact and does not call back.
                if (_timer == null)
                    return;

                // Cleared before the recursive call so that Damage can store the next timer in the
                // field.
                _timer = null;
                if (_sensor.IsActive)
                    Damage();
            }, Options.InternalOptions.DamagePeriod);
        }

        private void Contact(object sender, ContactArgs contactArgs)
        {
            // A fresh contact stops and drops the running timer first, so the new chain starts at
            // once and the old one stops.
            _timer?.Stop();
            _timer = null;
            Damage();
        }
    }

    [GenerateBooster]
    public class SimpleTrapBehaviorSharedOptions : BasicPrefabBehaviorOptions<SimpleTrapBehaviorInternalOptions>
    {
        public override void OnEditorRender(PrefabOptionsEditorRenderArgs e)
        {
            base.OnEditorRender(e);

            // Outlines the sensor rectangle at the object's position so the trap area shows in the
            // editor.
            e.Canvas.DrawRect(Color.Blue, e.Context.AbsolutePosition, InternalOptions.SizeX, InternalOptions.SizeY);
        }
    }

    [GenerateBooster]
    public class SimpleTrapBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSource { get; set; }

        public float SizeX { get; set; }

        public float SizeY { get; set; }

        public float DamagePeriod { get; set; }
    }
}
