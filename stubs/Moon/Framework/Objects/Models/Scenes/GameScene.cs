// Stand-in for the Moon engine's game scene: a scene with its GUI scene.
namespace Moon.Framework.Objects.Models.Scenes
{
	public class GameScene : BasicScene
	{
		public GuiScene Gui { get; set; } = new GuiScene();

		/// <summary>
		/// The scene being played: this one.
		/// </summary>
		public BasicScene ActualScene => this;

		public override void ForeachVisualObject(System.Action<Abstracts.VisualObject> action, bool gui)
		{
			base.ForeachVisualObject(action, gui);
			if (gui)
				Gui?.ForeachVisualObject(action, false);
		}
	}
}
