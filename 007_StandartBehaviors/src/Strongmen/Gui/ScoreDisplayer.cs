/*
 * Animates a number counting up to a target and shows it through a subclass's Display. Start sets
 * the target, registers the displayer with the scene's update list and returns a state marked as
 * executing. Each Update then moves from From toward To and clears IsExecuting once the target is
 * reached or ForceFinish is set. ScoreDisplayerInt prints a rounded whole number and
 * ScoreDisplayerTime a minutes:seconds.hundredths time, each followed by its unit text.
 */
namespace StandartBehaviors.Strongmen.Gui
{
    using System;
    using Moon.Framework.Objects.Models;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Script;

    public class ScoreDisplayerInt : ScoreDisplayer
    {
        private readonly TextItem _textItem;
        private string _units;

        public ScoreDisplayerInt(TextItem textItem, string units)
        {
            this._textItem = textItem;
            this._units = units;
        }

        public override void Display(float value)
        {
            // {0:0} rounds to a whole number, so 42.6 shows as 43. The units text becomes part of
            // the format string.
            this._textItem.Text = string.Format("{0:0}" + this._units, value);
            this._textItem.RiseChanged();
        }
    }

    public class ScoreDisplayerTime : ScoreDisplayer
    {
        private readonly TextItem _textItem;
        private string _units;
        public ScoreDisplayerTime(TextItem textItem, string units)
        {
            this._textItem = textItem;
            this._units = units;
        }

        public override void Display(float value)
        {
            // The units text becomes part of a custom TimeSpan format, so any literal letters in
            // it must be escaped.
            this._textItem.Text = TimeSpan.FromSeconds(value).ToString(@"mm\:ss\.ff" + this._units);
            this._textItem.RiseChanged();
        }
    }

    public abstract class ScoreDisplayer : BasicObject
    {
        public bool ForceFinish;
        public float From;
        public float To;
        public float Velocity;

        private float _time;
        private readonly ScriptCommandState _state = new ScriptCommandState();
        private float _actual;

        protected ScoreDisplayer()
        {
            From = 0.0f;
            To = 0.0f;
            Velocity = 0.0f;
            _time = 0.0f;
        }

        /// <summary>
        /// Only To and the elapsed time are reset; From keeps its current value, which is 0 unless
        /// set. The returned state is what GuiScoreBehavior awaits.
        /// </summary>
        public ScriptCommandState Start(BasicScene scene, float value, float velocity)
        {
            this.To = value;
            _time = 0.0f;

            scene.AddUpdateObject(this);

            _state.IsExecuting = true;

            return _state;
        }
        
        public override void Update(float time)
        {
            _time += time;
            // Progress is linear in elapsed time: with From 0 and To 100, it shows 50 after 0.5
            // and reaches 100 at 1.0.
            _actual = From + (To - From) * _time;
            
            if (ForceFinish)
            {
                // Pushes the value just above To so the clamp below ends the count on this update.
                _actual = To + 0.01f;
            }
            
            // Clamps to exactly To, shows it and clears IsExecuting, which releases whoever awaits
            // the state. When To is 0, the first update finishes the count.
            if (_actual >= To)
            {
                _actual = To;
                Display(_actual);
                _state.IsExecuting = false;
            }
            else
            {
                Display(_actual);
            }
        }

        public abstract void Display(float value);
        
        /// <summary>
        /// Returns null, so the displayer is tied to no data package.
        /// </summary>
        public override DataPackage Package
        {
            get
            {
                return null;
            }
        }
    }
}
