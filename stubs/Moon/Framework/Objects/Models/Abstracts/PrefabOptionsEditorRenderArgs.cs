// Stand-in for the Moon engine's editor drawing arguments of prefab options.
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Objects.Models.Scripting;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class PrefabOptionsEditorRenderArgs
	{
		public Canvas Canvas { get; set; }

		public IPrefabContext Context { get; set; }

		public VisualObject Sender { get; set; }
	}
}
