/*
 * Counts level time from Load, publishes it to SharedData.LevelTime for other code to read, and
 * writes it into a text item on each update using a configurable TimeSpan format. The options
 * classes at the end supply the text item and the format.
 */
namespace StandartBehaviors.Strongmen.Gui
{
    using System;
    using Moon.Framework;
    using Moon.Framework.Core;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;

    public class GuiTimerBegavior : PrefabBehavior<GuiTimerBegaviorSharedOptions>, ILoadBehavior, IUpdateBehavior
    {
        #region Members

        /// <summary>
        /// Total of the update times since Load; reset there together with SharedData.LevelTime.
        /// </summary>
        public float Time;

        #endregion Members

        #region ILoadBehavior Members

        public void Load(LoadArgs e)
        {
            this.Time = 0.0f;
            SharedData.LevelTime = 0.0f;
        }

        #endregion ILoadBehavior Members

        #region IUpdateBehavior Members

        public void Update(UpdateArgs e)
        {
            // The total is later passed through TimeSpan.FromSeconds, so e.Time is treated as
            // seconds.
            this.Time += e.Time;

            SharedData.LevelTime = this.Time;

            // Format must be a valid custom TimeSpan format, or ToString throws. The default shows
            // only the minutes part, so 3700 seconds displays as 01:40.00.
            this.Options.InternalOptions.Text.Text = TimeSpan.FromSeconds(this.Time).ToString(this.Options.InternalOptions.Format);
            this.Options.InternalOptions.Text.RiseChanged();
        }

        #endregion IUpdateBehavior Members
    }

    [GenerateBooster]
    public class GuiTimerBegaviorSharedOptions : BasicPrefabBehaviorOptions<GuiTimerBegaviorInternalOptions>
    {

    }

    [GenerateBooster]
    public class GuiTimerBegaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public TextItem Text { get; set; }

        /// <summary>
        /// The default shows minutes, seconds and hundredths; the separators are escaped because
        /// custom TimeSpan formats require that.
        /// </summary>
        private string _format = @"mm\:ss\.ff";
        public string Format
        {
            get
            {
                return this._format;
            }
            set
            {
                this._format = value;
            }
        }
    }
}
