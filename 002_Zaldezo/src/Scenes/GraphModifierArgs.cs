using System.Collections.Generic;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Common;

namespace Zaldezo.Scenes
{
	public class GraphModifierArgs
	{
		public SceneGraphBuilder Builder { get; set; }

		public GameScene Scene { get; set; }

		/// <summary>
		/// The scene or object whose options the modifier is.
		/// </summary>
		public object Sender { get; set; }

		public List<IGraphSourcesModifier> SourcesModifier { get; set; } = new List<IGraphSourcesModifier>();
	}
}
