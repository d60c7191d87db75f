/*
 * Holds the editor options that VertexPaint reads: the brush mode, radius and hardness used for
 * every stamp, and the event raised each frame with the current fill rate.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors.MeshGrid;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Script.NativeExecutor;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;

namespace WorldOfQualevia.Common
{
    [GenerateBooster]
    public class VertexPaintShared : BehaviorOptions
    {
        /// <summary>
        /// Also selects the clear color that VertexPaint.Load starts the grid with.
        /// </summary>
        public MeshGridBrushMode Mode { get; }

        [MoonDefaultValue("100.0f")]
        public float BrushRadius { get; }

        [MoonDefaultValue("0.0f")]
        public float BrushHardness { get; }

        [MoonUrl]
        public Event onChanged { get; }
    }
}
