// Stand-in for the Moon engine's editor drawing arguments.
using Moon.Framework.Engine.Graphics.GraphicsCanvas;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class EditorRenderArgs
	{
		public Canvas Canvas { get; set; }

		public VisualObject Sender { get; set; }

		/// <summary>
		/// The scene or object whose options are drawn.
		/// </summary>
		public object SenderSceneObject { get; set; }
	}
}
