/*
 * Builds a scaled-down map of the current scene and fades it in and out on script request. Load
 * gathers splines from the rails, platforms, ladder and lift layers and centers them on their
 * combined bounds. It then scales each one and pins it to a fixed depth per category, and bakes
 * textured quad meshes into the Mesh2D slots given in the options. Load also registers one
 * container per gameplay behavior type, and Show refills these with clones of the scene's map
 * objects each time the map opens. Load must run before Show, because object positions are mapped
 * through the _center and _scale that Load sets.
 */
using Moon.Framework;
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.Batcher.Indexer;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Rendering;
using Zaldezo.Controls;
using Zaldezo.Enemies;
using Zaldezo.Npc;
using Zaldezo.Players;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaldezo.Gui
{
    /// <summary>
    /// Carries MapInternalOptions, read throughout as Options.InternalOptions: the scale, the
    /// target meshes and the sprites for each object type.
    /// </summary>
    [GenerateBooster]
    public class MapSharedOptions : BasicPrefabBehaviorOptions<MapInternalOptions>
    {
    }
    public class MapBehavior : PrefabBehavior<MapSharedOptions>, IUpdateBehavior,ILoadBehavior
    {
        /// <summary>
        /// Appends one axis-aligned square centered on p with half-size `size`, whose UVs span the
        /// whole texture and whose color is uint.MaxValue (all channels full). For p=(2,3) and size
        /// 0.5 the corners run from x 1.5 to 2.5 and from y 2.5 to 3.5, all at p.z.
        /// </summary>
        public static void CreateAngleMesh(Vector p,float size,List<RenderVertexModel> quads)
        {
            var c = new Vector(size, size);
            var clr = uint.MaxValue;
            quads.Add(new RenderVertexModel(p.x - c.x, p.y - c.y, p.z, clr, 0, 0));
            quads.Add(new RenderVertexModel(p.x - c.x, p.y + c.y, p.z, clr, 0, 1));
            quads.Add(new RenderVertexModel(p.x + c.x, p.y + c.y, p.z, clr, 1, 1));
            quads.Add(new RenderVertexModel(p.x + c.x, p.y - c.y, p.z, clr, 1, 0));
        }
        /// <summary>
        /// Two clockwise quarter turns of d give -d, so the corners p ± d' ± c form a square of
        /// half-extent |d| turned to follow d.
        /// </summary>
        public static void CreateArrowMesh(Vector p, Vector d, List<RenderVertexModel> quads)
        {
            d = d.RotateZ90CW();
            var c = d.RotateZ90CW();
            var clr = uint.MaxValue;
            quads.Add(new RenderVertexModel(p - d - c, clr, 0, 0));
            quads.Add(new RenderVertexModel(p - d + c, clr, 0, 1));
            quads.Add(new RenderVertexModel(p + d + c, clr, 1, 1));
            quads.Add(new RenderVertexModel(p + d - c, clr, 1, 0));
        }
        /// <summary>
        /// Adds one square per spline point, for example at the joints of a platform or rail path.
        /// Each point is first shifted by the scalar 0.01f through Vector's subtraction operator.
        /// </summary>
        public static void CreateAnglesMesh(Vector[] spline, float size,List<RenderVertexModel> quads)
        {
            foreach (var p in spline)
            {
                CreateAngleMesh(p-0.01f, size, quads);
            }
        }
        /// <summary>
        /// Emits a strip quad of half-width `size` from p0 to p1, using the normalized p0-p1
        /// direction turned 90 degrees as the side offset. U runs 0 to 1 across the width and V
        /// runs from t0 at p0 to t1 at p1, so consecutive calls can tile one texture along a path.
        /// </summary>
        public static void CreateEdgeMesh(Vector p0,Vector p1,float t0,float t1, float size, List<RenderVertexModel> quads)
        {
            var ld =  p0-p1;
            ld = ld.Normalize();
            var c = ld.RotateZ90CW() * size;
            var clr = uint.MaxValue;
            quads.Add(new RenderVertexModel(p0 - c, clr, 0, t0));
            quads.Add(new RenderVertexModel(p0 + c, clr, 1, t0));
            quads.Add(new RenderVertexModel(p1 + c, clr, 1, t1));
            quads.Add(new RenderVertexModel(p1 - c, clr, 0, t1));
        }
        /// <summary>
        /// Base factor that Load multiplies by the options Scale; Scale 2 gives _scale 0.6.
        /// </summary>
        float _scaleOrigin = 0.3f;
        float _scale = 0.3f;
        /// <summary>
        /// Each category is flattened to its own z, rising from objects (-5.2) to lifts (-4.8), so
        /// no two categories share a depth.
        /// </summary>
        float _zObjects = -5.2f;
        float _zLadder = -5.1f;
        float _zPlatform = -5.0f;
        float _zRails = -4.9f;
        float _zlifts = -4.8f;

        /// <summary>
        /// Center of the bounds of all gathered splines, set in Load; it stays at its default until
        /// Load runs.
        /// </summary>
        Vector _center;
        /// <summary>
        /// Works in place, so the SplineInfo point arrays end up holding map coordinates rather
        /// than scene coordinates.
        /// </summary>
        void Transform(Vector[] values,float z)
        {
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Transform(values[i],z);
            }
        }
        void Transform(List<SplineInfo> values,float z)
        {
            foreach (var spline in values)
            {
                Transform(spline.Points,z);
            }

        }
        void Transform(List<Edge> values,float z)
        {
            for (int i = 0; i < values.Count; i++)
            {
                values[i].A = Transform(values[i].A,z);
                values[i].B = Transform(values[i].B,z);
            }
        }
        /// <summary>
        /// Recenters, scales and replaces z. With _center (10,4), _scale 0.3 and v (20,0,7), the
        /// result is (3,-1.2,z).
        /// </summary>
        Vector Transform(Vector v,float z)
        {
            var res = (v - _center)*_scale;
            return new Vector(res.x, res.y, z);
        }
        /// <summary>
        /// Returns before clearing if the scene behavior is not an ISceneGraphBehavior, so the
        /// previous clones are kept in that case.
        /// </summary>
        public void LoadDymanicObjects()
        {
            var sc = Scene.Package.CurrentScene.BehaviorInstance as ISceneGraphBehavior;
            if (sc == null)
                return;

            var objs = sc.GetMapObject();

            foreach (var kvp in _containers)
                kvp.Value.Clear();

            foreach (var obj in objs)
            {
                // GetType gives the exact runtime type, so an object is only cloned when that
                // precise type was registered in Load; subclasses are not matched.
                var type = obj.GetType();

                if (_containers.ContainsKey(type))
                    _containers[type].AddClone(obj,Options.InternalOptions.Scale,Transform(obj.GetMapObjectPosition(),_zObjects));
            }


        }
        public void Update(UpdateArgs e)
        {
            // At most one script message is handled per Update. Text other than the two map
            // messages is ignored.
            var message = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataScriptAsyncMessage>(this);
            if (message != null)
            {
                if(message.Message=="ScriptMessageShowMap")
                {
                    Show(message);
                }
                else if (message.Message == "ScriptMessageHideMap")
                {
                    Hide(message);
                }
            }
        }
        public void Show( EventDataScriptAsyncMessage message)
        {
            
            // Objects are reloaded before the fade starts, so clone positions reflect the scene as
            // it is at the moment of showing.
            LoadDymanicObjects();
            Sender.Visible = true;
            Sender.ColorA = 0;
            var ch = new AnimationChain();
            ch.Add<AlphaAnimation>(0.3f, Ease.Smooth, 1);
            // The message is finished only in the fade callback, so the waiting script resumes
            // after the map is fully opaque.
            ch.StartAsync(Sender)
                .Callback = (o)=> message.Finish();
        }
        public void Hide(EventDataScriptAsyncMessage message)
        {
            // The fade always starts from opaque, and Visible is cleared only after it reaches 0.
            Sender.ColorA = 1;
            var ch = new AnimationChain();
            ch.Add<AlphaAnimation>(0.3f, Ease.Smooth, 0);
           ch.StartAsync(Sender)
                .Callback = (o) =>
                {
                    
                    Sender.Visible = false;
                    message.Finish();
                };
        }
        public void Load(LoadArgs e)
        {
           
            // A Scale at or below 0.00001, including a negative one, is replaced by 1.
            if(Options.InternalOptions.Scale<0.00001f)
                Options.InternalOptions.Scale = 1;
           _scale = _scaleOrigin* Options.InternalOptions.Scale;
            // Fills the four spline lists through ProcessLayer; the bounds below depend on this
            // step.
            Scene.Package.CurrentScene.ForeachLayer(ProcessLayer);

            // The bounds cover all four categories, so the whole map is centered on the origin.
            var b = new Bounds();

            b.Test(_ladders.Select(v => v.Points).ToArray());
            b.Test(_pipes.Select(v => v.Points).ToArray());
            b.Test(_rails.Select(v => v.Points).ToArray());
            b.Test(_lifts.Select(v => v.Points).ToArray());

            _center = b.GetCenter();

            // These steps must come after _center is known, since they overwrite the points in
            // place.
            Transform(_ladders, _zLadder);
            Transform(_pipes, _zPlatform);
            Transform(_rails, _zRails);
            Transform(_lifts, _zlifts);


            // Every mesh slot is optional, and a null slot skips building that part of the map.
            if (Options.InternalOptions.Ladder != null)
            {
                var quads = new List<RenderVertexModel>();
                var p = MapConstants.Ladder;
                foreach (var spline in _ladders)
                {
                    CreateSplineMesh(spline, p, quads);

                }

                SetupMesh(Options.InternalOptions.Ladder, quads);
            }


            if (Options.InternalOptions.PlatformsTile != null)
            {
                var quads = new List<RenderVertexModel>();
                var p = MapConstants.Platforms;
                foreach (var spline in _pipes)
                {
                    CreateSplineMesh(spline, p, quads);
                }

                SetupMesh(Options.InternalOptions.PlatformsTile, quads);

            }
            // The joint squares use half the scaled platform width, matching the strip half-width
            // that CreateSplineMesh gives the platforms.
            var scale = Options.InternalOptions.Scale;
            if (Options.InternalOptions.PlatformsAngle != null)
            {
                var quads = new List<RenderVertexModel>();

                foreach (var p in _pipes)
                {
                    CreateAnglesMesh(p.Points, MapConstants.Platforms.Width * scale*0.5f, quads);

                }
                SetupMesh(Options.InternalOptions.PlatformsAngle, quads);
            }

            if (Options.InternalOptions.LiftSplines != null)
            {
                var quads = new List<RenderVertexModel>();
                var p = MapConstants.Lifts;
                foreach (var spline in _lifts)
                {
                    CreateSplineMesh(spline, p, quads);

                }

                SetupMesh(Options.InternalOptions.LiftSplines, quads);
            }

            if (Options.InternalOptions.RailsTile != null)
            {
                var quads = new List<RenderVertexModel>();
                var p = MapConstants.Rails;

                foreach (var spline in _rails)
                {

                    CreateSplineMesh(spline,p, quads);


                }

                SetupMesh(Options.InternalOptions.RailsTile, quads);

            }

           

            if (Options.InternalOptions.RailsAngle != null)
            {
                var quads = new List<RenderVertexModel>();
               

                foreach (var r in _rails)
                {
                    CreateAnglesMesh(r.Points, MapConstants.Rails.Width * scale * 0.5f, quads);

                }
                SetupMesh(Options.InternalOptions.RailsAngle, quads);
            }
            // AddContainer keeps the first registration of a type, so the dictionary is cleared
            // first for the current sprites to take effect.
            _containers.Clear();
            AddContainer(typeof(ZaldezoBehavior), Options.InternalOptions.Zaldezo);
            AddContainer(typeof(WolfBehavior), Options.InternalOptions.Wolf);
            AddContainer(typeof(MonkeyBehavior), Options.InternalOptions.Monkey);
            AddContainer(typeof(EnemyPatrolBehavior), Options.InternalOptions.Enemy);

            // Both behavior types are shown with the same Vasya sprite.
            AddContainer(typeof(VasilisaBehavior), Options.InternalOptions.Vasya);
            AddContainer(typeof(VasilisaDummyBehavior), Options.InternalOptions.Vasya);

            AddContainer(typeof(TriggerButtonBehavior), Options.InternalOptions.Button);
            AddContainer(typeof(SmartLiftBehavior), Options.InternalOptions.Lift);
            AddContainer(typeof(MagnetBehavior), Options.InternalOptions.Magnet);
            AddContainer(typeof(BridgeBehavior), Options.InternalOptions.Bridge);
            AddContainer(typeof(BoxBehavior), Options.InternalOptions.Box);
            AddContainer(typeof(TriggerBehavior), Options.InternalOptions.Trigger);
            AddContainer(typeof(OvlGunBehavior), Options.InternalOptions.OvlGun);
            AddContainer(typeof(DoorBehavior), Options.InternalOptions.Door);
            AddContainer(typeof(CasketBehavior), Options.InternalOptions.Casket);
            AddContainer(typeof(ConsoleBehavior), Options.InternalOptions.Console);
            AddContainer(typeof(VentilBehavior), Options.InternalOptions.Ventil);


        }
        /// <summary>
        /// Keyed by exact runtime type and refilled by LoadDymanicObjects.
        /// </summary>
        Dictionary<Type, MapObjectContainer> _containers = new Dictionary<Type, MapObjectContainer>();

        public void AddContainer(Type type,SpriteItem sprite)
        {
            if (_containers.ContainsKey(type))
                return;
            var v = new MapObjectContainer
            {
                Type = type,
                OriginSprite = sprite,
                OriginFigure = Options.InternalOptions.Figures,
                OriginText = Options.InternalOptions.TextIndexes
            };

            _containers.Add(type,v);

        }
        /// <summary>
        /// Resets the mesh transform so vertices already in map coordinates are used unchanged.
        /// Quads.CreateIndices receives the vertex count, four per quad.
        /// </summary>
        public void SetupMesh(Mesh2D mesh,List<RenderVertexModel> quads)
        {
            mesh.Transform.Scale = Vector.EmptyScale;
            mesh.Transform.Position = Vector.Empty;
            mesh.SetMeshData(quads.ToArray(), Quads.CreateIndices(quads.Count));
            mesh.ImmediateRiseTransformChanged();
        }

        /// <summary>
        /// Appended to by the Process*Spline callbacks during Load.
        /// </summary>
        List<SplineInfo> _pipes = new List<SplineInfo>();

        List<SplineInfo> _rails = new List<SplineInfo>();
        List<SplineInfo> _ladders = new List<SplineInfo>();
        List<SplineInfo> _lifts = new List<SplineInfo>();
        public  void ProcessRailsSpline(SplineInfo rail)
        {
            _rails.Add(rail);
        }
        public void ProcessPipeSpline(SplineInfo pipe)
        {
            _pipes.Add(pipe);
        }
        public void ProcessLadderSpline(SplineInfo ladder)
        {
            _ladders.Add(ladder);
        }
        public void ProcessLiftSpline(SplineInfo lift)
        {
            _lifts.Add(lift);
        }
        /// <summary>
        /// Splits a spline into a top cap, repeated middle tiles and a bottom cap. The caps hold
        /// the texture above TextureTop and below TextureBottom, and the middle tiles repeat the
        /// band between them. With Height 4, scale 1, TextureTop 0.25, TextureBottom 0.75 and a
        /// length of 10, each cap is 1 long, 8 remains, and this gives 4 tiles of 2. A length of 9
        /// leaves 7, which divided by 2 is 3.5; MathF.Round rounds that to the even 4, so each tile
        /// is stretched to 1.75.
        /// </summary>
        public void CreateSplineMesh(SplineInfo spline, MeshesCreateionParams parameters, List<RenderVertexModel> quads)
        {

            // Fewer than two points yields no quads.
            if (spline.Points.Length < 2)
                return;

            var list = spline.Points.ToList();



            // Orders the points so the first has the larger or equal Y, which keeps the cap
            // orientation the same whatever direction the spline was drawn in.
            if (list.First().Y < list.Last().Y)
            {
                list.Reverse();
            }

            float scale = Options.InternalOptions.Scale;
            float topSize = parameters.Height * scale * (parameters.TextureTop);
            float botSize = parameters.Height * scale * (1 - parameters.TextureBottom);
            var geometry = new SplineGeometry(list, spline.Tension, 10,spline.Closed);
            
            float TotalLength = geometry.Length - topSize - botSize;

            // A closed spline has no ends, so the caps are dropped and the whole length is tiled
            // starting at distance 0.
            if (spline.Closed)
            {
                topSize = 0;
                TotalLength = geometry.Length;
            }

            int segCount = (int)MathF.Round(TotalLength / (parameters.Height * scale * (parameters.TextureBottom-parameters.TextureTop)));
            // Guarantees at least one tile when the length rounds to zero; that tile is then
            // stretched or squeezed.
            if (segCount == 0)
                segCount = 1;
            
            
            
            float segLength = TotalLength / segCount;
            // The offset is added to every sampled point, which shifts the whole strip.
            var offset = parameters.Offset;
            for (int i = 0; i < segCount; i++)
            {
                CreateEdgeMesh(offset + geometry.GetPointByDist(topSize + i * segLength),
                    offset + geometry.GetPointByDist(topSize + (i + 1) * segLength),
                    parameters.TextureTop, parameters.TextureBottom, parameters.Width * scale * 0.5f, quads);
            }

            // Open splines get end pieces with V from 0 to TextureTop and from TextureBottom to 1,
            // completing the texture at both ends.
            if (!spline.Closed)
            {
                CreateEdgeMesh(offset + geometry.GetPointByDist(0), offset + geometry.GetPointByDist(topSize), 
                    0, parameters.TextureTop, parameters.Width * scale * 0.5f, quads);
                CreateEdgeMesh(offset + geometry.GetPointByDist(geometry.Length - botSize), offset + geometry.GetPointByDist(geometry.Length), 
                    parameters.TextureBottom, 1, parameters.Width * scale * 0.5f, quads);
            }
        }
        /// <summary>
        /// The checks are independent, and the ladder and lift layers are matched by a lowercased
        /// name containing the constant.
        /// </summary>
        public void ProcessLayer(Layer layer)
        {
            if (layer.LayerType == LayerType.Rails)
                ProcessLayer(layer, ProcessRailsSpline);
            if (layer.LayerType == LayerType.Platforms)
                ProcessLayer(layer, ProcessPipeSpline);
            if (layer.LayerType == LayerType.Figures && layer.Name.ToLower().Contains(Constants.LadderName))
                ProcessLayer(layer, ProcessLadderSpline);
            if (layer.LayerType == LayerType.Content && layer.Name.ToLower().Contains(Constants.LiftName))
                ProcessLayer(layer, ProcessLiftSpline);
        }
        public  void ProcessLayer(Layer layer,Action<SplineInfo> splineAction)
        {
            if (layer.Objects == null)
                return;

            // ToArray snapshots the objects, and only Spline instances are taken. Their vertex
            // arrays are later rewritten in place by Transform.
            foreach (var spline in layer.Objects.ToArray().OfType<Spline>())
            {

               var points = spline.GetVertexes();

               var info = new SplineInfo { Points = points, Closed = spline.Closed, Tension = spline.Tension };
                splineAction(info);
            }
        }
        /// <summary>
        /// Turns each spline into consecutive vertex pairs, so n points give n-1 edges, with no
        /// closing edge added for closed splines.
        /// </summary>
        public void ProcessLayer(Layer layer, Action<Edge> edgeAction)
        {
            if (layer.Objects == null)
                return;

            foreach (var spline in layer.Objects.ToArray().OfType<Spline>())
            {
                var points = spline.GetVertexes();
                for (int i = 1; i < points.Length; i++)
                {
                    edgeAction(new Edge(points[i-1],points[i]));

                }

            }
        }

    }
}
