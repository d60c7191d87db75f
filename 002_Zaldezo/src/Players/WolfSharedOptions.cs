using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Common;
using Zaldezo.Scenes;

namespace Zaldezo.Players
{
	/// <summary>
	/// The wolf's options. Once the walks are built, they join the free ends of the walks that lie
	/// within the wolf's reach (JumpDistance across, UpJumpDistance up or down) by jump arcs.
	/// </summary>
	[GenerateBooster]
	public class WolfSharedOptions : PrefabBehaviorOptions<WolfInternalOptions>, IGraphModifier
	{
		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			var graph = e.Builder.Graph;
			var ends = graph.Nodes.Where(n => n.Arcs.Count(a => a.IsWalk()) == 1).ToList();
			foreach (var a in ends)
			{
				foreach (var b in ends)
				{
					var d = b.Position - a.Position;
					if (d.x <= 0 || d.x > InternalOptions.JumpDistance || MathF.Abs(d.y) > InternalOptions.UpJumpDistance)
						continue;
					if (graph.FindArc(a, b) != null || AStar.FindPath(a, b).Count > 0)
						continue;
					graph.AddArc(a, b, SceneGraphArcType.Jump);
				}
			}
		}

		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}
}
