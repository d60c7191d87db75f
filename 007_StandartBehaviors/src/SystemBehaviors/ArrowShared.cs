/*
 * Serialized options for Arrow: the arrow and dot images, the size of the dot pool and a thinness
 * factor that sets dot spacing; each default attribute mirrors its property initializer.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Resources;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    [GenerateBooster]
    public class ArrowShared : PrefabBehaviorOptions<ArrowInternal>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }

    [GenerateBooster]
    public class ArrowInternal : PrefabInternalOptions
    {
        [MoonUrl] public ResourceImage Arrow { get; set; }

        [MoonUrl] public ResourceImage Dot { get; set; }

        [MoonDefaultValue("10")]
        public int DotsLimit { get; set; } = 10;

        /// <summary>
        /// Multiplied by the dot image height to get the spacing between dots.
        /// </summary>
        [MoonDefaultValue("2.0f")]
        public float DotsThinnessy { get; set; } = 2f;
    }
}
