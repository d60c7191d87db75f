/*
 * Builds a fish from the prefab spline named "body" as a chain of jointed physics segments, swims
 * it inside a square around a shared center and kills it when a joint is pulled too hard. Load
 * turns each pair of neighbouring spline points into a rendered Mesh2D with a dynamic polygon
 * body, joins it to the previous segment, and keeps the first body as Head. Update steers Head and
 * checks every joint. On a break, Die raises EventDataKillFish with the break point and fades
 * every segment; Respawn then resets state and runs Load again.
 */
namespace StandartBehaviors.Realsense
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Moon.Framework.FarseerPhysics.Dynamics;
    using Moon.Framework.Utilities;
    using Moon.Framework.Engine.StaticSerialization;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Mathematics.Geometry;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Components;
    using Moon.Framework.Objects.Models.Components.Animations;
    using Moon.Framework.Objects.Models.Components.Physics;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Resources;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;
    using Moon.Framework.Physics.Portable;

    public class FishBehavior : PrefabBehavior<FishBehaviorSharedOptions>, ILoadBehavior, IUpdateBehavior
    {
        private List<Mesh2D> _meshes = new List<Mesh2D>();

        private const float RenderYSize = 32;

        private const float RenderXSize = 16;

        private const float PhysixYSize = 8;

        private const float PhysixXSize = 8;

        /// <summary>
        /// Half-width of the square around SceneCenter that Head is kept in; with 1024 and center
        /// (0, -384), x turns back outside -1024..1024 and y outside -1408..640.
        /// </summary>
        public float Size = 1024;

        public MoonBody Head;

        private Color _color;

        private List<MoonAngularJoint> _joints = new List<MoonAngularJoint>();

        public bool _isDead = false;

        /// <summary>
        /// Force signs, -1 or 1, applied to Head; Load picks each at random and Update flips them
        /// at the square's edges.
        /// </summary>
        public float xForce;

        public float yForce;


        public static Vector SceneCenter = new Vector(0, -384);

        public void Load(LoadArgs e)
        {
            _color = MathF.Random(Color.DarkGreen, Color.LightGreen);
            var spline = PrefabContext.PrefabItems.OfType<Spline>().FirstOrDefault(s => s.Name == "body");

            var vertexes = spline.GetVertexes();
            MoonBody current = null;
            var bounds = new Bounds();

            for (var i = 0; i < vertexes.Length; i++)
            {
                bounds.Test(vertexes[i]);
            }

            // Vertexes are shifted so their bounding-box center is the origin; each mesh is then
            // placed at that center, which puts the segments back where the spline lay.
            var center = bounds.GetCenter();

            for (var i = 0; i < vertexes.Length; i++)
            {
                vertexes[i] = vertexes[i] - center;
            }

            // Starts at 1 because each segment joins vertex i-1 to i, so 5 vertexes give 4 meshes
            // and 3 joints.
            for (var i = 1; i < vertexes.Length; i++)
            {
                var mesh = new Mesh2D();
                _meshes.Add(mesh);

                var renderSprite = new SpriteImageComponent();
                renderSprite.Image = Options.InternalOptions.SegmentImage;
                mesh.Components.Add(renderSprite);

                mesh.Image = renderSprite;

                var left = vertexes[i - 1];
                var right = vertexes[i];

                spline.Scene.Layers.First().AddObject(mesh);

                ////Mesh
                SetMeshData(mesh, left, right);

                ////Physix
                var dir = (right - left);
                var rotDir = dir.Normalize();

                // The collision shape is shortened by PhysixYSize at both ends along the segment,
                // so a segment from (0,0) to (40,0) collides only from (8,0) to (32,0).
                var pyshicsVertexes = MeshBuilder.CreateSegment(left + (rotDir * PhysixYSize), right - (rotDir * PhysixYSize), PhysixXSize, PhysixXSize, PhysixXSize);

                mesh.DynamicBody = true;
                var fixture = mesh.AddPolygonFixture("body", pyshicsVertexes, ObjectCategory.One, ObjectCategory.Empty, true);
                fixture.Bonce = 0.1f;
                fixture.Friction = 0.5f;

                mesh.AbsolutePosition = center;
                mesh.CreateCollider();

                var body = mesh.PhisicalBody;

                if (current != null)
                {
                    // Each body is tied to the previous one at their shared vertex; the first
                    // segment has no predecessor, gets no joint and becomes Head.
                    _joints.Add(new MoonAngularJoint(spline.Scene.GetWorld(), body, current, left, (float)(Math.PI / 4)));
                }

                current = body;

                if (Head == null)
                {
                    Head = body;
                }
            }

            if (MathF.Random(0, 1) == 1)
            {
                xForce = -1;
            }
            else
            {
                xForce = 1;
            }

            if (MathF.Random(0, 1) == 1)
            {
                yForce = -1;
            }
            else
            {
                yForce = 1;
            }
        }


        /// <summary>
        /// Builds the visible quad between v0 and v1 with the render sizes, larger than the physics
        /// shape, in the colour picked in Load.
        /// </summary>
        public void SetMeshData(Mesh2D mesh, Vector v0, Vector v1)
        {
            mesh.Color = _color;
            var builer = new MeshBuilder();
            builer.AddSegment(v0, v1, RenderXSize, RenderYSize);
            builer.Apply(mesh);
        }

        public void Update(UpdateArgs e)
        {
            if (_isDead)
            {
                return;
            }

            // Each axis is checked on its own: past one edge that axis's force points back toward
            // SceneCenter, and inside the square the previous sign is kept.
            if (Head.Position.x < (SceneCenter.x - Size))
            {
                xForce = 1;
            }

            if (Head.Position.x > (SceneCenter.x + Size))
            {
                xForce = -1;
            }

            if (Head.Position.y < (SceneCenter.y - Size))
            {
                yForce = 1;
            }

            if (Head.Position.y > (SceneCenter.y + Size))
            {
                yForce = -1;
            }

            var length = Head.LinearVelocity.GetLength();
            // Below speed 3 Head is pushed; at 3 or more the velocity keeps its direction and its
            // length becomes half the speed times frame time, so speed 4 at time 0.02 becomes
            // 0.04.
            if (length < 3)
            {
                Head.Body.ApplyForce(new Vector(xForce, yForce));
            }
            else
            {
                var nor = Head.LinearVelocity.Normalize();

                length *= 0.5f * e.Time;
                nor *= length;
                Head.LinearVelocity = nor;
            }


            var breakPosition = Vector.Empty;
            // The first joint whose reaction force exceeds 2.5 ends the loop; its world anchor,
            // unscaled from physics units, becomes the position sent with the kill event.
            foreach (var joint in _joints)
            {
                var force = joint.Joint.GetReactionForce(1).Length();
                if (force > 2.5f)
                {
                    breakPosition = Scene.GetWorld().Converter.UnScale(joint.Joint.WorldAnchorA);
                    _isDead = true;
                    break;
                }
            }

            if (_isDead)
            {
                // Every joint is removed before Die so the segments are free bodies while they
                // fade.
                foreach (var joint in _joints)
                {
                    joint.Remove();
                }
                
                Die(breakPosition);
            }
        }

        /// <summary>
        /// Turns the mesh red, then fades it out, awaiting each step, and only then removes its
        /// body, its pending one-time scene actions and the mesh; exceptions are logged because an
        /// async void method has no caller to receive them.
        /// </summary>
        public async void DieMesh(Mesh2D mesh, bool respawn)
        {
            try
            {
                mesh.ColorAnimation.SetColor(Color.Red, 1);
                await mesh.ColorAnimation.StartAsync();

                mesh.AlphaAnimation.SetAlpha(0, 1);
                await mesh.AlphaAnimation.StartAsync();

                mesh.Scene.GetWorld().RemoveBody(mesh.PhisicalBody);

                mesh.Scene.RemoveOneTimeActions(mesh.ActionApplyChanges);
                mesh.Scene.RemoveOneTimeActions(mesh.ActionApplyTransformChanged);

                mesh.Remove();
                if (respawn)
                {
                    Respawn();
                }
            }
            catch (Exception ex)
            {
                Log.Instance.Exception(ex, null);
            }
        }

        public void Die(Vector pos)
        {
            Scene.BehaviorEventsManager.RiseEvent(new EventDataKillFish { Position = pos });
            // Segments from index 1 fade without waiting on one another; the first segment goes
            // last with respawn set, so the new fish is built when its fade ends, possibly while
            // others still fade.
            for (var i = 1; i < _meshes.Count; i++)
            {
                var mesh = _meshes[i];
                DieMesh(mesh, false);
            }
            DieMesh(_meshes[0], true);
        }

        /// <summary>
        /// Only clears the lists; the old meshes are removed by their own DieMesh calls.
        /// </summary>
        public void Respawn()
        {
            _meshes.Clear();
            _joints.Clear();
            Head = null;
            _isDead = false;
            xForce = 0;
            yForce = 0;
            Load(new LoadArgs());
        }

    }

    public class EventDataKillFish
    {
        public Vector Position;
    }

    public class FishBehaviorSharedOptions: PrefabBehaviorOptions<FishBehaviorInternalOptions>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {

        }
    }

    public class FishBehaviorInternalOptions: PrefabInternalOptions
    {
        [MoonUrl]
        public ResourceImage SegmentImage { get;set; }
    }
}
