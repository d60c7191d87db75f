/*
 * Native data attached to the enemy skeleton. It names the animations that the controller gives to
 * the Idle, GetReady, Run and Defeat states. The behavior gets it by casting the skeleton's
 * NativeDataModel in OnLoad.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  public class RunningEnemyOptions : EnemyNativeDataBase
  {
    /// <summary>
    /// Each name is later used as an animation name for a state, so it should match an animation
    /// that exists on the skeleton.
    /// </summary>
    [MoonTypeConverter("AnimationName")]
    public string AnimationNameDefeat { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameRun { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameIdle { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameGetRady { get; set; }
  }
}
