/*
 * Keeps a Mesh2D filled with a triangle fan for a circle sector. Load builds it once, and Update
 * rebuilds it when the radius, start angle or angle differs from the values cached at the last
 * build. Build writes the vertex and index arrays to the mesh and raises its change notice.
 */
using System;
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Rendering;

namespace StandartBehaviors.CommonUtils
{
    /// <summary>
    /// Fills its mesh with a circle sector (a fan of triangles about the mesh's origin), rebuilt
    /// whenever the options change, so a script or another behaviour can animate the angle.
    /// </summary>
    public class DrawSector : Behavior<Mesh2D, DrawSectorShared>, ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// NaN never equals any float, so before the first build any Update sees a change.
        /// </summary>
        private float _radius = float.NaN;
        private float _startAngle;
        private float _angle;

        public void Load(LoadArgs e)
        {
            Build();
        }

        public void Update(UpdateArgs e)
        {
            if (Options.Radius != _radius || Options.StartAngle != _startAngle || Options.Angle != _angle)
                Build();
        }

        private void Build()
        {
            _radius = Options.Radius;
            _startAngle = Options.StartAngle;
            _angle = Math.Max(0, Math.Min(360, Options.Angle));
            // The triangle count scales with the clamped angle and is at least 1: Segments 36 and
            // angle 90 give ceil(9) = 9, and a Segments value of 0 counts as 1.
            var steps = Math.Max(1, (int)Math.Ceiling(Math.Max(1, Options.Segments) * _angle / 360));
            var vertices = new List<RenderVertexModel> { new RenderVertexModel(Vector.Empty, uint.MaxValue, 0.5f, 0.5f) };
            var indices = new List<ushort>();
            for (var i = 0; i <= steps; i++)
            {
                var a = (_startAngle + _angle * i / steps) * (float)Math.PI / 180;
                float x = (float)Math.Cos(a), y = (float)Math.Sin(a);
                vertices.Add(new RenderVertexModel(new Vector(x * _radius, y * _radius), uint.MaxValue, 0.5f + x / 2, 0.5f + y / 2));
                // Rim vertex i has index i + 1, so triangle (0, i, i + 1) joins the centre to the
                // previous rim vertex and this one; an angle of 0 gives no triangles.
                if (i > 0 && _angle > 0)
                    indices.AddRange(new[] { (ushort)0, (ushort)i, (ushort)(i + 1) });
            }
            Sender.SetMeshData(vertices.ToArray(), indices.ToArray());
            Sender.RiseChanged();
        }
    }
}
