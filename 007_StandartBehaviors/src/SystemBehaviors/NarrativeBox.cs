using System;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// A box that shows the narrative's lines one by one: each tap shows the next line, and a tap
    /// on the last one hides the box and raises Finished.
    /// </summary>
    public class NarrativeBox : PrefabBehavior<NarrativeBoxShared>, ILoadBehavior, IMotionBehavior
    {
        private string[] _lines;

        public int Line { get; private set; }

        public void Load(LoadArgs e)
        {
            _lines = (Options.Narrative ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Line = 0;
            Sender.Visible = _lines.Length > 0;
            Show();
        }

        public void Motion(MotionArgs e)
        {
            if (!Sender.Visible || e.MotionInfo?.Type != MotionType.Touch)
                return;
            e.Handled = true;
            if (++Line < _lines.Length)
            {
                Show();
                return;
            }
            Sender.Visible = false;
            Sender.RiseChanged();
            Options.InternalOptions.Finished?.Rise(Sender);
        }

        private void Show()
        {
            var text = Options.InternalOptions.Text;
            if (text == null || Line >= _lines.Length)
                return;
            text.Text = _lines[Line].Trim();
            text.RiseChanged();
        }
    }
}
