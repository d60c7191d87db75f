/*
 * Lets the user paint or erase a mesh grid laid over a sprite by touch, and reports how much of
 * the grid is filled. Load builds the MeshGridBehavior and clears it to a starting color chosen by
 * the brush mode. While enabled, each Update stamps the configured brush at the first touch's
 * scene position, re-measures the filled alpha percentage, pushes the grid to the mesh and raises
 * the onChanged event. Load must run before Update, because Update uses _meshGrid without a null
 * check.
 */
using System.Linq;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.MeshGrid;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script.NativeExecutor;
using Moon.Framework.Mathematics;
using Moon.Framework.Platform;
using Moon.Framework.Utilities;
using System.Collections.Generic;

namespace WorldOfQualevia.Common
{
    public class VertexPaint : Behavior<MeshSpriteItem, VertexPaintShared>, IUpdateBehavior, ILoadBehavior
    {
        private MeshGridBehavior _meshGrid;
        public bool enabled;
        private float _fillRate;
        /// <summary>
        /// Starts as the default vector, so a first touch within half a brush radius of the origin
        /// is treated as already stamped.
        /// </summary>
        private Vector2 _prevTouchPosition;

        public void Update(UpdateArgs e)
        {
            if (!enabled) return;

            var touches = PlatformFacade.TouchScreen.GetTouchesDictionary();

            var meshGridBrush = new MeshGridBrush
            {
                Radius = Options.BrushRadius,
                Hardness = Options.BrushHardness
            };

            var meshGridBrushInstance = new MeshGridBrushInstance(meshGridBrush)
            {
                Mode = Options.Mode
            };

            if (touches.Count > 0)
            {
                var firstTouch = touches.First();
                var touchWorldPosition = Scene.GetTouchScenePosition(firstTouch.Value);

                // A new stamp is made only when the touch is not Equal to the last stamped point
                // within half the brush radius; with the default radius 100 that tolerance is 50,
                // so small jitters do not restamp the same spot.
                if (!Vector2.Equal(_prevTouchPosition, touchWorldPosition, Options.BrushRadius*0.5f))
                {
                    meshGridBrushInstance.Position = touchWorldPosition;
                    _meshGrid.Apply(meshGridBrushInstance);
                    _prevTouchPosition = touchWorldPosition;
                }
            }

            // The percentage is recomputed on every enabled frame, whether or not a stamp was
            // applied.
            var filledPercent = _meshGrid.CalcAlphaPercent(16);

            // _fillRate is stored and logged only when the new value differs by more than the 0.01
            // tolerance.
            if (!MathF.Equal(filledPercent, _fillRate, 0.01f))
            {
                _fillRate = filledPercent;
                Log.Instance.Warning($"{_fillRate:0.00}");
            }

            _meshGrid.ApplyMesh();

            // The event fires on every enabled frame, even when the fill rate did not change.
            if(Options.onChanged != null)
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add("fillRate", _fillRate);
                Options.onChanged.Rise(Sender, parameters);
            }
        }

        public void Load(LoadArgs e)
        {
            _meshGrid = new MeshGridBehavior(Sender);

            // Eraser mode starts from white with zero alpha; every other mode starts from opaque
            // white.
            switch (Options.Mode)
            {
                case MeshGridBrushMode.Eraser:
                    _meshGrid.Clear(new Color(Color.White, 0));
                    break;
                default:
                    _meshGrid.Clear(Color.White);
                    break;
            }
        }

        /// <summary>
        /// Returns the value last stored by Update, which is 0 until the first change beyond the
        /// 0.01 tolerance.
        /// </summary>
        public float GetFillRate()
        {
            return _fillRate;
        }
    }
}
