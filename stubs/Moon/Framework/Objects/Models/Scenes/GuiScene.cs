// Stand-in for the Moon engine's GUI scene: its named script events.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Events;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class GuiScene : BasicScene
	{
		public List<EventBusItem> EventBus => GetEventBus();
	}
}
