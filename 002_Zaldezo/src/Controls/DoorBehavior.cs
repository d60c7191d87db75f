using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Zaldezo.Common;
using Zaldezo.Players;
using Zaldezo.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// While the graph is built, the walk arcs that pass through the door (its x, up to Height above
	/// its foot) become door arcs, which the players take only while the door is open.
	/// </summary>
	[GenerateBooster]
	public class DoorSharedOptions : SwitchedObjectSharedOptions, IGraphModifier, IArcExternalEnabler
	{
		public float Height { get; set; } = 200;

		public bool IsEnabled(IZaldezoPlayerBehavior player)
		{
			return Enabled;
		}

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			if (!(Sender is VisualObject door))
				return;
			var p = door.AbsolutePosition;
			foreach (var arc in e.Builder.Graph.Arcs)
			{
				var left = arc.GetLeft().Position;
				var right = arc.GetRight().Position;
				if (arc.IsWalk() && left.x <= p.x && right.x > p.x && left.y >= p.y - 1 && left.y <= p.y + Height)
				{
					arc.Type = SceneGraphArcType.Door;
					arc.UserData = this;
				}
			}
		}
	}

	/// <summary>
	/// A door that a trigger opens (on) and closes; the scene lists its arcs.
	/// </summary>
	public class DoorBehavior : SwitchedObjectBehavior<DoorSharedOptions>
	{
	}
}
