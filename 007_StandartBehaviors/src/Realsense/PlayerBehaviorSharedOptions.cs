/*
 * Option types for a prefab behaviour whose internal options hold the image of one claw segment;
 * the shared options class only binds that internal type.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Resources;

namespace StandartBehaviors.Realsense
{
    public class PlayerBehaviorSharedOptions : BasicPrefabBehaviorOptions<PlayerBehaviorInternalOptions>
    {
    }

    public class PlayerBehaviorInternalOptions : PrefabInternalOptions
    {
        /// <summary>
        /// Image of one segment of the claws.
        /// </summary>
        public ResourceImage SegmentImage { get; set; }
    }
}
