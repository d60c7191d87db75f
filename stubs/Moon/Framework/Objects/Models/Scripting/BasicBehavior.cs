// Stand-in for the Moon engine's behaviour base: the object (or scene) it drives, its scene and package.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Objects.Models.Scripting
{
	public abstract class BasicBehavior
	{
		public VisualObject SenderObject { get; internal set; }

		/// <summary>
		/// The scene driven by a scene's behaviour.
		/// </summary>
		public BasicScene SenderScene { get; internal set; }

		public BasicScene Scene => SenderObject != null ? SenderObject.Scene : SenderScene;

		public DataPackage Package => Scene?.Package;

		/// <summary>
		/// Set by the scene once Load has run.
		/// </summary>
		public bool Loaded { get; internal set; }

		/// <summary>
		/// The state controller made for this behaviour, if any.
		/// </summary>
		public Behaviors.States.StateController StateController { get; internal set; }
	}
}
