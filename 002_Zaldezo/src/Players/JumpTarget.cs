/*
 * Fades a marker in and out over a scene-graph node and writes its quad plus a dotted arc from a
 * second node into vertex lists supplied by the caller. JumpTargetPool keeps one JumpTarget per
 * target node, so a marker's opacity carries over from frame to frame. Each frame a caller runs
 * HideAll, then GetTarget and Show for the targets still wanted, then Update, which advances every
 * target's alpha and draws the visible ones. Draw reads FromNode's position, so GetTarget sets
 * FromNode before any Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Moon.Framework.Platform.Rendering;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	public class JumpTarget
	{
		/// <summary>
		/// Fade rates per unit of time: from 0, alpha reaches 1 after 0.5 time units, and hiding
		/// from 1 reaches 0 after 0.25.
		/// </summary>
		const float AlphaVelocity = 2.0f;
		const float AlphaHideVelocity = 4.0f;

		/// <summary>
		/// Opacity kept in [0,1] by Update; it also scales the marker's half-size and how far it
		/// rises.
		/// </summary>
		float _alpha = 0;
		float _alphaVelocity = AlphaVelocity;

		SceneGraphNode _node;
		public SceneGraphNode FromNode = null;

		public JumpTarget (SceneGraphNode node)
		{
			_node = node;
		}

		public void Show ()
		{
			_alphaVelocity = AlphaVelocity;
		}

		public void Hide ()
		{
			_alphaVelocity = -AlphaHideVelocity;
		}

		public void Draw (List<RenderVertexModel> quads, List<RenderVertexModel> pathQuads)
		{
			var alpha = _alpha;

			// At alpha 1 the marker sits 50 units above its node with half-size 30, and the arc
			// ends 70 units above the node.
			var ease = Ease.Smooth.Interpolate (_alpha) * 50;
			var arcease = Ease.Smooth.Interpolate (_alpha) * 70;

			AddQuad (_node.Position + new Vector (0, ease), 30 * alpha, _alpha, quads);

			AddArc (FromNode.Position + new Vector (0, 70), _node.Position + new Vector (0, arcease), 30 * alpha, pathQuads);
		}

		public void AddQuad (Vector pos, float size, float alpha, List<RenderVertexModel> quads)
		{
			// Every vertex of the quad is placed at z = -1, whatever depth the incoming position
			// had.
			pos = new Vector (pos.x, pos.y, -1);

			var col = Color.White.MakeTransparent (alpha).Value;

			// Corners go bottom-left, top-left, top-right, bottom-right, with the texture's v
			// coordinate running from 1 at the bottom to 0 at the top.
			quads.Add (new RenderVertexModel (pos + new Vector (-size, -size), col, 0, 1));
			quads.Add (new RenderVertexModel (pos + new Vector (-size, size), col, 0, 0));
			quads.Add (new RenderVertexModel (pos + new Vector (size, size), col, 1, 0));
			quads.Add (new RenderVertexModel (pos + new Vector (size, -size), col, 1, 1));
		}

		public void AddArc (Vector from, Vector to, float size, List<RenderVertexModel> quads)
		{
			// With count 7 and ecount 3.5, aa is 1 at i=0, 1/7 at i=3 and 5/7 at i=6, and it
			// shapes a vertical offset of at most v. Dots sit at i/7 along the line, so the last
			// one is at 6/7 and no dot lands on 'to'. Dot alpha is (i-1)/5, clamped: dots 0 and 1
			// are invisible and dot 6 is fully opaque.
			var v = 50;
			var count = 7;
			var ecount = count * 0.5f;

			for (int i = 0; i < count; ++i) {
				var aa = MathF.Abs (ecount - i) / ecount;
				var pos = Vector.Lerp (from, to, (float)i / count);
				pos += new Vector (0, v - Ease.Quadric.Interpolate (MathF.Saturate (aa)) * v);

				AddQuad (pos, size * 0.25f, Ease.Linear.Interpolate (MathF.Saturate ((float)(i - 1) / (count - 2))), quads);
			}
		}

		public void Update (float time, List<RenderVertexModel> quads, List<RenderVertexModel> pathQuads)
		{
			// Clamping after integrating keeps alpha in [0,1] no matter how long Show or Hide
			// stays in effect.
			_alpha += time * _alphaVelocity;
			_alpha = MathF.Saturate (_alpha);

			// A target goes on drawing while it fades out after Hide and stops only once alpha
			// falls to 0.01 or less.
			if (_alpha > 0.01f)
				Draw (quads, pathQuads);
		}
	}
	
	public class JumpTargetPool
	{
		#region attributes

		/// <summary>
		/// Entries are never removed, so a node's target keeps its fade state across frames.
		/// </summary>
		Dictionary<SceneGraphNode, JumpTarget> _targets = new Dictionary<SceneGraphNode, JumpTarget> ();


		public void HideAll ()
		{
			foreach (var t in _targets)
				t.Value.Hide ();


		}

		public void Update (float time, List<RenderVertexModel> quads, List<RenderVertexModel> pathQuads)
		{
			foreach (var t in _targets)
				t.Value.Update (time, quads,pathQuads);
		}

		#endregion

		/// <summary>
		/// Reuses the target already made for the node and only replaces FromNode, so a marker
		/// keeps its current alpha when it is reached from a different origin.
		/// </summary>
		public JumpTarget GetTarget (SceneGraphNode node, SceneGraphNode fromNode)
		{
			if (_targets.ContainsKey (node)) {
				_targets [node].FromNode = fromNode;
				return _targets [node];
			}


			var t = new JumpTarget (node);
			t.FromNode = fromNode;
			_targets.Add (node, t);

			return t;

		}


	}

}
