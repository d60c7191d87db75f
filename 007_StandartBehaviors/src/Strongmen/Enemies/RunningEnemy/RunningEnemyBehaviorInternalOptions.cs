/*
 * Per-instance settings for the running enemy, edited as properties. The behavior reads the
 * skeleton, run speed, attack radius and step-particle dummy every frame. The controller turns the
 * sound sources into sound components when it builds the states.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  [GenerateBooster]
  public class RunningEnemyBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase, IPhysicalCirleBehaviorOptions, IEnemyBehaviorOptionsDamageReciever, IEnemyBehaviorOptionsAttackRadius, IEnemyBehaviorOptionsRanged, IEnemyBehaviorDefeatZOffset, IEnemyBehaviorDefeatFadeDuration
  {
    /// <summary>
    /// The skeleton's native data is expected to be RunningEnemyOptions. The behavior casts it in
    /// OnLoad to get the animation names.
    /// </summary>
    [MoonNativeData(typeof (RunningEnemyOptions))]
    [MoonTypeEditor("CustomVisualObject")]
    [MoonTypeConverter("CustomObject")]
    public Skeleton EnemySkeleton { get; set; }

    public float FixtureRadius { get; set; }

    public float DamageRecieverRadius { get; set; }

    /// <summary>
    /// Distance within which a running enemy raises its circle attack. The behavior sets it to 0
    /// after the first attack, so it changes at runtime.
    /// </summary>
    public float AttackRadius { get; set; }

    /// <summary>
    /// Speed magnitude. The behavior applies it as a negative X velocity, so a value of 5 gives
    /// LinearVelocityX = -5.
    /// </summary>
    public float RunVelocity { get; set; }

    [MoonTypeEditor("CustomVisualObject")]
    [MoonTypeConverter("CustomObject")]
    public VisualObject SoundSourceRun { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject SoundSourceDefeat { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject SoundSourceGetReady { get; set; }

    /// <summary>
    /// This sound is registered with the controller's sound controller and played as a voice when
    /// GetReady activates. SoundSourceGetReady is a separate sound: it is the GetReady state's own
    /// Sound.
    /// </summary>
    [MoonTypeEditor("CustomVisualObject")]
    [MoonTypeConverter("CustomObject")]
    public VisualObject SoundSourceGetReady1 { get; set; }

    /// <summary>
    /// Optional. When null, ProcessSteps and StopSteps do nothing.
    /// </summary>
    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public Dummy ParticlesSytemSteps { get; set; }

    public float DefeatZOffset { get; set; }

    public float DefeatFadeDuration { get; set; }

    public float RangedSensorRadius { get; set; }
  }
}
