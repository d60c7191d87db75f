/*
 * Moves a position along a transformed spline between nodes placed at the spline's basic point
 * distances, and builds arrow quads that show the direction of travel. All motion works on
 * distances along the spline. MoveToNode and MoveToNextNode set StartDistance, TargetDistance and
 * a duration from Velocity, and Update must be called each frame to advance ActualDistance;
 * MoveToDistance jumps at once. _inverse holds the travel direction and is flipped when the
 * next-node methods reach an end of Nodes, so travel bounces back and forth. Positions come from
 * converting a distance to a spline point, applying _transform and replacing z with _z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Platform.Rendering;
using Color = Moon.Framework.Mathematics.Color;

namespace Zaldezo.Controls
{
    public class LiftPath
    {
        /// <summary>
        /// Current distance along the spline. Update writes it while a move runs and MoveToDistance
        /// sets it directly; every position, edge and arrow method reads it.
        /// </summary>
        public float ActualDistance;
        /// <summary>
        /// Travel direction: false moves toward higher node indices, true toward lower ones. It
        /// also mirrors the arrow layout in AddArrowsMeshQuads.
        /// </summary>
        public bool _inverse;
        public bool Closed;
        public List<LiftNode> Nodes = new List<LiftNode>();
        public float StartDistance;
        public float TargetDistance;
        /// <summary>
        /// Distance units per unit of Update time. MoveToNode divides the travel length by it, so
        /// 300 units of travel take 1 time unit.
        /// </summary>
        public float Velocity = 300;
        /// <summary>
        /// Length of the current move in Update time units; zero makes Update put ActualDistance
        /// straight on TargetDistance.
        /// </summary>
        private float _duration;
        private readonly Ease _ease = Ease.Linear;
        private float _time;
        /// <summary>
        /// Height given to every position returned by GetNodePosition and GetActualPosition, in
        /// place of the spline point's own z.
        /// </summary>
        private float _z;
        private readonly Spline _spline;
        private readonly Matrix _transform;

        /// <summary>
        /// Appends four vertices forming one square quad over the spline segment from distance to
        /// distance + step. normal is forward turned perpendicular, so the quad's length and width
        /// both equal the segment's XY length. Brightness is a cosine of the distance from
        /// ActualDistance shifted by time, so a bright band travels along the arrows; after the
        /// clamp and remap it stays between 0.5 and 1.
        /// </summary>
        public void AddArrowMeshQuads(float distance, float offsetNormal, float step, bool reverse, float time, List<RenderVertexModel> quads)
        {
            var brightness = MathF.Saturate(MathF.Cos((MathF.Abs(distance - ActualDistance) - (time * MathF.Abs(step) * 3)) * MathF.M2PI / 150) + 0.2f) * 0.5f + 0.5f;

            float scale = 1f;

            float distanceStart = distance;
            float distanceEnd = distance + step;

            // On a closed spline both ends are wrapped into the range 0 to SplinePoints.Length.
            // With a length of 1000, −50 becomes 950 and 1030 becomes 30; open splines use the
            // distances unchanged.
            if (Closed)
            {
                while (distanceStart < 0)
                    distanceStart = _spline.SplinePoints.Length + distanceStart;
                while (distanceEnd < 0)
                    distanceEnd = _spline.SplinePoints.Length + distanceEnd;

                distanceStart = distanceStart % _spline.SplinePoints.Length;
                distanceEnd = distanceEnd % _spline.SplinePoints.Length;
            }

            var start = _spline.SplinePoints.GetPointByDist(distanceStart) * _transform;
            var end = _spline.SplinePoints.GetPointByDist(distanceEnd) * _transform;

            // Swapping the ends flips forward and normal, so the texture coordinates run the other
            // way along the segment.
            if (reverse)
            {
                var tmp = start;
                start = end;
                end = tmp;
            }


            // A segment with no XY length has no direction to build the quad from, so nothing is
            // added.
            if (Vector.EqualXY(start, end, 1e-08f))
                return;

            var normal = (end - start).RotateZ90CW() * 0.5f;
            var forward = (end - start) * 0.5f;
            var center = (end + start) * 0.5f;


            var color = (Color.White.MakeTransparent(brightness).Value);
            var colorEnd = (Color.White.MakeTransparent(brightness).Value);

            // The quad is shifted sideways by offsetNormal units and lowered by 2 in z.
            center += normal.Normalize() * offsetNormal;
            center += new Vector(0, 0, -2);

            // Corners go −forward−normal, −forward+normal, +forward+normal, +forward−normal, with
            // u running along the segment and v across it; both colors are the same faded white.
            quads.Add(new RenderVertexModel(center - forward * scale - normal * scale, color, 0, 0));
            quads.Add(new RenderVertexModel(center - forward * scale + normal * scale, color, 0, 1));
            quads.Add(new RenderVertexModel(center + forward * scale + normal * scale, colorEnd, 1, 1));
            quads.Add(new RenderVertexModel(center + forward * scale - normal * scale, colorEnd, 1, 0));
        }

        /// <summary>
        /// Gives the gap the arrows keep from ActualDistance. The unit direction from the point at
        /// distance to the point at distance + step is scaled by 120 in x and 10 in y, and its XY
        /// length is returned. A horizontal direction gives 120 and a vertical one 10; (0.6, 0.8,
        /// 0) becomes (72, 8), about 72.4.
        /// </summary>
        public float CalcExtraOffset(float distance, float step)
        {
            var width = 120;
            var height = 10;

            float distanceStart = distance;
            float distanceEnd = distance + step;

            if (Closed)
            {
                while (distanceStart < 0)
                    distanceStart = _spline.SplinePoints.Length + distanceStart;
                while (distanceEnd < 0)
                    distanceEnd = _spline.SplinePoints.Length + distanceEnd;

                distanceStart = distanceStart % _spline.SplinePoints.Length;
                distanceEnd = distanceEnd % _spline.SplinePoints.Length;
            }

            var start = _spline.SplinePoints.GetPointByDist(distanceStart) * _transform;
            var end = (_spline.SplinePoints.GetPointByDist(distanceEnd) * _transform - start).Normalize();
            end.x *= width;
            end.y *= height;

            return end.GetLengthXY();
        }

        /// <summary>
        /// Adds three arrows, each one step long, placed end to end from ActualDistance +
        /// extraOffset + offset, with no sideways offset.
        /// </summary>
        public void AddArrowsMeshQuads(float offset, float step, bool reverse, float time, List<RenderVertexModel> quads)
        {
            // When inverse, step and offset are negated, so the arrows are laid out toward lower
            // distances.
            if (_inverse)
            {
                step = -step;
                offset = -offset;
            }

            var extraOffset = CalcExtraOffset(ActualDistance, step);
            // CalcExtraOffset returns a length, which is never negative, so it is negated to keep
            // the gap on the side of travel.
            if (_inverse)
                extraOffset = -extraOffset;

            for (int i = 0; i < 3; i++)
            {
                AddArrowMeshQuads(ActualDistance + extraOffset + offset + step * i, 0, step, reverse, time, quads);
            }
        }

        /// <summary>
        /// Jumps to a position given as node index plus fraction. The floor picks the edge and the
        /// fraction interpolates between its node distances: with nodes at 0, 200 and 500, a value
        /// of 1.5 gives 200 + 0.5 × 300 = 350. A value is expected to be zero or more. Indices at
        /// or past the last node go to the last node.
        /// </summary>
        public void SetNormalizedPosition(float value)
        {
            int prevIndex = (int)MathF.Floor(value);

            if (prevIndex >= Nodes.Count)
            {
                MoveToDistance(Nodes.Last().Distance);
                return;
            }

            float v = value - prevIndex;

            var prevNode = Nodes[prevIndex];

            // The last node has no following node to interpolate toward, so its own distance is
            // used.
            if (prevIndex == Nodes.Count - 1)
            {
                MoveToDistance(prevNode.Distance);
                return;
            }

            var nextNode = Nodes[prevIndex + 1];

            float distDelta = v * (nextNode.Distance - prevNode.Distance);

            MoveToDistance(prevNode.Distance + distDelta);
        }

        /// <summary>
        /// Inverse of SetNormalizedPosition: the edge holding ActualDistance gives Prev plus the
        /// fraction covered. At 350 with nodes at 0, 200 and 500 the edge is (1, 2), so the result
        /// is 1 + 150 / 300 = 1.5.
        /// </summary>
        public float GetNormalizedPosition()
        {
            var edge = GetEdge(ActualDistance);

            var edgeDelta = Nodes[edge.Next].Distance - Nodes[edge.Prev].Distance;
            var nodeDelta = (ActualDistance - Nodes[edge.Prev].Distance) / edgeDelta;

            return edge.Prev + nodeDelta;
        }

        /// <summary>
        /// Nodes follow the spline's basic point distances in order, and Closed is copied from the
        /// spline.
        /// </summary>
        public LiftPath(Spline spline, Matrix transform, float z)
        {
            Closed = spline.Closed;
            _z = z;
            _transform = transform;
            _spline = spline;
            foreach (float basicPointDistance in spline.SplinePoints.BasicPointsDistances)
                Nodes.Add(new LiftNode(basicPointDistance));
        }

        /// <summary>
        /// Returns the node whose transformed point is nearest to position in XY. The first of
        /// equally near nodes wins, and null comes back when no node is closer than 1E+10, as with
        /// an empty list.
        /// </summary>
        public LiftNode FindNearestNode(Vector position)
        {
            LiftNode nearestNode = null;
            float nearesDistance = 1E+10f;
            foreach (var node in Nodes)
            {
                var nodePosition = _spline.SplinePoints.GetPointByDist(node.Distance) * _transform;
                var distance = (position - nodePosition).GetLengthXY();

                if (distance < nearesDistance)
                {
                    nearesDistance = distance;
                    nearestNode = node;
                }
            }

            return nearestNode;
        }

        /// <summary>
        /// Returns the neighbour in the current direction without changing the direction. At an end
        /// it bounces back: index 1 from the first node while inverse, and the second-to-last from
        /// the last node otherwise.
        /// </summary>
        public LiftNode GetNextNode(LiftNode node)
        {
            var nodeIndex = Nodes.IndexOf(node);

            LiftNode nextNode;
            if (_inverse)
            {
                if (nodeIndex == 0)
                    nextNode = Nodes[nodeIndex + 1];
                else
                    nextNode = Nodes[nodeIndex - 1];
            }
            else
            {
                if (nodeIndex == Nodes.Count - 1)
                    nextNode = Nodes[nodeIndex - 1];
                else
                    nextNode = Nodes[nodeIndex + 1];
            }

            return nextNode;
        }

        /// <summary>
        /// Flips _inverse only when node is the end reached in the current direction: index 0 while
        /// inverse, or the last index while forward.
        /// </summary>
        public void UpdateInverse(LiftNode node)
        {
            var nodeIndex = Nodes.IndexOf(node);

            if (_inverse)
            {
                if (nodeIndex == 0)
                {
                    _inverse = false;
                    return;
                }
            }
            else
            {
                if (nodeIndex == Nodes.Count - 1)
                    _inverse = true;
            }
        }

        /// <summary>
        /// Combines GetNextNode and UpdateInverse, then starts a timed move. index receives the
        /// given node's position, not the next node's. Returns false when ActualDistance already
        /// equals the new target.
        /// </summary>
        public bool MoveToNextNode(LiftNode node, out int index)
        {
            index = Nodes.IndexOf(node);

            LiftNode nextNode;
            if (_inverse)
            {
                if (index == 0)
                {
                    nextNode = Nodes[index + 1];
                    _inverse = false;
                }
                else
                {
                    nextNode = Nodes[index - 1];
                }
            }
            else
            {
                if (index == Nodes.Count - 1)
                {
                    nextNode = Nodes[index - 1];
                    _inverse = true;
                }
                else
                {
                    nextNode = Nodes[index + 1];
                }
            }
            MoveToNode(nextNode);

            return !MathF.Equal(TargetDistance, ActualDistance);
        }

        /// <summary>
        /// Starts a timed move from ActualDistance. If node is already the target, the running move
        /// is kept and false is returned. A move from 200 to 500 at Velocity 300 lasts 1 time unit.
        /// </summary>
        public bool MoveToNode(LiftNode node)
        {
            if (MathF.Equal(TargetDistance, node.Distance))
                return false;

            TargetDistance = node.Distance;

            StartDistance = ActualDistance;
            _duration = MathF.Abs(TargetDistance - StartDistance) / Velocity;
            _time = 0;
            return true;
        }

        /// <summary>
        /// With a zero duration, the next Update keeps ActualDistance on the target.
        /// </summary>
        public bool MoveToDistance(float distance)
        {
            TargetDistance = distance;
            ActualDistance = distance;

            _duration = 0;
            _time = 0;
            return true;
        }

        public Vector GetNodePosition(LiftNode node)
        {
            var position = _spline.SplinePoints.GetPointByDist(node.Distance) * _transform;

            return new Vector(position.x, position.y, _z);
        }

        public Vector GetActualPosition()
        {
            var position = _spline.SplinePoints.GetPointByDist(ActualDistance) * _transform;

            return new Vector(position.x, position.y, _z);
        }

        /// <summary>
        /// Clamping before the position is computed keeps the ease fraction at or below 1. Time is
        /// added afterward, so each position uses the time before this frame. With duration 1 and
        /// steps of 0.4, fractions 0, 0.4 and 0.8 are used, then 1.2 is clamped and the target is
        /// reached.
        /// </summary>
        public void Update(float time)
        {
            if ((_time > (_duration - 1e-08f)))
                _time = _duration;

            ActualDistance = MathF.Equal(_duration, 0.0f) ? TargetDistance : MathF.Lerp(StartDistance, TargetDistance, _ease.Interpolate(_time / _duration));

            _time += time;
        }

        /// <summary>
        /// Finds the edge whose interval (prev, next] contains distance. On an open spline,
        /// distances below 1e-08 map to the first edge. Any distance outside every interval, such
        /// as one past the last node, falls back to the last edge.
        /// </summary>
        public LiftEdge GetEdge(float distance)
        {
            if (!_spline.Closed && distance < 1e-08f)
                return new LiftEdge(1);

            for (int i = 1; i < Nodes.Count; i++)
            {
                var prev = Nodes[i - 1];
                var next = Nodes[i];
                if (prev.Distance < distance && distance <= next.Distance)
                    return new LiftEdge(i);
            }
            return new LiftEdge(Nodes.Count - 1);
        }

        /// <summary>
        /// Nearest node by distance along the path rather than in space; the first of equally near
        /// nodes wins.
        /// </summary>
        public LiftNode FindCurentNode()
        {
            LiftNode actualNode = null;
            float nearesDistance = 1E+10f;
            foreach (var node in Nodes)
            {
                var distance = MathF.Abs(node.Distance - ActualDistance);

                if (distance < nearesDistance)
                {
                    actualNode = node;
                    nearesDistance = distance;
                }
            }
            return actualNode;
        }
    }

    /// <summary>
    /// Adjacent node indices, with Prev always one below Next.
    /// </summary>
    public class LiftEdge
    {
        public int Next;
        public int Prev;

        public LiftEdge(int next)
        {
            Prev = next - 1;
            Next = next;
        }
    }
}
