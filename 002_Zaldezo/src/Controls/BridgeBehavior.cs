using System.Collections.Generic;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Zaldezo.Common;
using Zaldezo.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// While the graph is built, the walk arcs under the bridge's span (Width, centred on it, up to
	/// 1 below its position) become bridge arcs, open only while the bridge is down (on).
	/// </summary>
	[GenerateBooster]
	public class BridgeSharedOptions : SwitchedObjectSharedOptions, IGraphModifier
	{
		public float Width { get; set; } = 200;

		public List<SceneGraphArc> Arcs { get; } = new List<SceneGraphArc>();

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			Arcs.Clear();
			if (!(Sender is VisualObject bridge))
				return;
			var p = bridge.AbsolutePosition;
			foreach (var arc in e.Builder.Graph.Arcs)
			{
				var left = arc.GetLeft().Position;
				var right = arc.GetRight().Position;
				if (arc.IsWalk() && left.x >= p.x - Width / 2 && right.x <= p.x + Width / 2 && System.Math.Abs(left.y - p.y) <= 1)
				{
					arc.Type = SceneGraphArcType.Bridge;
					arc.UserData = this;
					arc.Enabled = Enabled;
					Arcs.Add(arc);
				}
			}
		}
	}

	/// <summary>
	/// A bridge that a trigger lowers (on) and raises; the scene lists its arcs.
	/// </summary>
	public class BridgeBehavior : SwitchedObjectBehavior<BridgeSharedOptions>
	{
		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				base.Enabled = value;
				foreach (var arc in Options.Arcs)
					arc.Enabled = value;
			}
		}
	}
}
