// Stand-in for the Moon engine's game scene: a scene with its GUI scene, which runs its frames with it.
namespace Moon.Framework.Objects.Models.Scenes
{
	public class GameScene : BasicScene
	{
		public GuiScene Gui { get; set; } = new GuiScene();

		/// <summary>
		/// A frame of the scene, then of its GUI scene.
		/// </summary>
		public override void Update(float time)
		{
			base.Update(time);
			Gui?.Update(time);
			Scripts.Script.Advance(time * GetTimeScale());
		}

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
