using System;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Rendering;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// Fills the ground below a terrain line: a mesh, child of the line, runs from each of the
    /// line's points down by Depth. When idle the fill fades in and out (Alpha) or its top edge
    /// waves (Deformation).
    /// </summary>
    public class TerrainFillBehavior : Behavior<Spline, TerrainFillBehaviorOptions>, ILoadBehavior, IUpdateBehavior
    {
        private Vector[] _points;
        private float _time;

        public Mesh2D Fill { get; private set; }

        public void Load(LoadArgs e)
        {
            _points = Sender.GetVertexes();
            Fill = new Mesh2D { Name = "_terrain_fill" };
            Sender.Childs.Add(Fill);
            Build(0);
        }

        public void Update(UpdateArgs e)
        {
            _time += e.Time;
            var wave = (float)Math.Sin(2 * Math.PI * _time / Math.Max(0.01f, Options.IdlePeriod));
            if (Options.IdleMode == TerrainFillIdleMode.Alpha)
            {
                Fill.ColorA = 1 - Options.IdleAmplitude * (1 - wave) / 2;
                Fill.RiseChanged();
            }
            else if (Options.IdleMode == TerrainFillIdleMode.Deformation)
            {
                Build(Options.IdleAmplitude * wave);
            }
        }

        /// <summary>
        /// Two vertices for each point (its top, raised by <paramref name="lift"/> in a wave along
        /// the line, and its bottom) and two triangles between neighbours.
        /// </summary>
        private void Build(float lift)
        {
            var n = _points.Length;
            var vertices = new RenderVertexModel[n * 2];
            for (var i = 0; i < n; i++)
            {
                var u = n > 1 ? (float)i / (n - 1) : 0;
                var top = _points[i] + new Vector(0, i % 2 == 0 ? lift : -lift);
                vertices[i * 2] = new RenderVertexModel(top, uint.MaxValue, u, 0);
                vertices[i * 2 + 1] = new RenderVertexModel(_points[i] - new Vector(0, Options.Depth), uint.MaxValue, u, 1);
            }
            var indices = Enumerable.Range(0, Math.Max(0, n - 1))
                .SelectMany(i => new[] { i * 2, i * 2 + 1, i * 2 + 2, i * 2 + 1, i * 2 + 3, i * 2 + 2 })
                .Select(i => (ushort)i).ToArray();
            Fill.SetMeshData(vertices, indices);
            Fill.RiseChanged();
        }
    }
}
