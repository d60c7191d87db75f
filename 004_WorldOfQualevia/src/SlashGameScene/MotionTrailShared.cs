using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace WorldOfQualevia.SlashGameScene
{
    /// <summary>
    /// Editor options for MotionTrail; it has none of its own.
    /// </summary>
    [GenerateBooster]
    public class MotionTrailShared : BehaviorOptions
    {
    }
}
