using System;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.CommonUtils
{
    /// <summary>
    /// Shows the time left of a countdown in its text, from the Time option down to zero, then
    /// raises Finished.
    /// </summary>
    public class DisplayTimer : Behavior<TextItem, DisplatTimerShared>, ILoadBehavior, IUpdateBehavior
    {
        public float TimeLeft { get; private set; }

        public void Load(LoadArgs e)
        {
            TimeLeft = Options.Time;
            Show();
        }

        public void Update(UpdateArgs e)
        {
            if (TimeLeft <= 0)
                return;
            TimeLeft = Math.Max(0, TimeLeft - e.Time);
            Show();
            if (TimeLeft <= 0)
                Options.Finished?.Rise(Sender);
        }

        private void Show()
        {
            // Rounded up, so the text reaches zero only when the time is up.
            Sender.Text = TimeSpan.FromSeconds(Math.Ceiling(TimeLeft)).ToString(Options.Format);
            Sender.RiseChanged();
        }
    }
}
