/*
 * Editor-facing settings for the runner. The shared options name the spline whose metadata holds
 * the recorded track, the polyline used for progress, an end-of-path slowdown distance and a
 * vertical offset. The internal options hold the animation container, particle and sound dummies,
 * shadow parameters, and the distances and factors that set playback pace and the timeout.
 * RomaOptions supplies the animation names and is read from the container's native data at load.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Npc.Roma
{
    [GenerateBooster]
    public class RomaBehaviorSharedOptions : BasicPrefabBehaviorOptions<RomaBehaviorInternalOptions>
	{
        [MoonTypeEditor("CustomVisualObject")]
        public Spline Path { get; set; }
        [MoonTypeEditor("CustomVisualObject")]
        public Spline ProgressPath { get; set; }

        /// <summary>
        /// Distance from the end of ProgressPath within which every pace factor becomes the slow
        /// one; a value of 0.001 or less turns it off. This is separate from the internal
        /// SlowDistance.
        /// </summary>
        public float SlowDistance { get; set; }
        public float FixtureOffset { get; set; }
	}

    [GenerateBooster]
    public class RomaBehaviorInternalOptions : PrefabInternalOptions
	{
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof(RomaOptions))]
        public VisualObject AnimationContainer { get; set; }
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy ParticlesSytemSteps { get; set; }
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy ParticlesSytemJump { get; set; }
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceLanding { get; set; }
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceLandingPlatform { get; set; }
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundSourceJump { get; set; }
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Mesh2D Shadow { get; set; }
        public float ShadowSize { get; set; }
        public float ShadowOffset { get; set; }
        public float ShadowWeight { get; set; }

        public float FastVelocityK { get; set; }
        public float SlowVelocityK { get; set; }
        public float VelocityK { get; set; }
        /// <summary>
        /// Player distance beyond which playback uses SlowVelocityK; FastDistance is the nearer
        /// threshold, below which FastVelocityK applies.
        /// </summary>
        public float SlowDistance { get; set; }
        public float FastDistance { get; set; }
        public float TimeoutDistance { get; set; }
        /// <summary>
        /// Seconds of countdown restored whenever the player comes within TimeoutDistance.
        /// </summary>
        public float Timeout { get; set; }
	}

    [GenerateBooster]
    public class RomaOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameRun { get; set; }
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameFlyUp { get; set; }
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameFlyDown { get; set; }
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameIdle { get; set; }
    }
}
