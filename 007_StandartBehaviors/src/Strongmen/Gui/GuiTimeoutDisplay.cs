/*
 * Shows a countdown on its text item during any update in which a timeout event is received, and
 * hides the item otherwise. It formats the remaining seconds as minutes, seconds and hundredths
 * and pulses the scale once per second.
 */
namespace StandartBehaviors.Strongmen.Gui
{
    using System;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Events;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;

    public class GuiTimeoutDisplay : Behavior<TextItem>, IUpdateBehavior, IBehaviorSupportType
    {
        #region IUpdateBehavior Members

        public void Update(UpdateArgs e)
        {
            EventDataTimeout data = this.Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataTimeout>(this);
            if (data != null)
            {
                this.Sender.Text = TimeSpan.FromSeconds(data.TimeLeft).ToString(@"mm\:ss\.ff");
                // The scale swings between 1.0 and 1.125: at TimeLeft 3.5 it is 1 + |0.5 − 0.5| *
                // 0.25 = 1.0, and at TimeLeft 3.0 it is 1 + |0 − 0.5| * 0.25 = 1.125.
                this.Sender.ScaleX = this.Sender.ScaleY = 1.0f + MathF.Abs(data.TimeLeft % 1.0f - 0.5f) * 0.25f;
                this.Sender.Visible = true;
                this.Sender.RiseChanged();
            }
            else
            {
                this.Sender.Visible = false;
            }
        }

        #endregion IUpdateBehavior Members

        #region IBehaviorSupportType Members

        /// <summary>
        /// Accepts exactly TextItem, not its subclasses.
        /// </summary>
        public bool SupportType(Type type)
        {
            return typeof(TextItem) == type;
        }

        #endregion IBehaviorSupportType Members
    }
}
