// Stand-in for the Moon engine's static data of a scene layer: its drawable items.
using System.Collections.Generic;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class StaticLayer
	{
		public List<SceneRenderItem> Items { get; } = new List<SceneRenderItem>();
	}
}
