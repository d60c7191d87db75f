/*
 * Common base for every running-enemy state. It binds AnimationState to RunningEnemyController,
 * which gives states typed access to the controller and, through it, to the behavior and its
 * options. It adds no logic of its own.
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
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  public class RunningEnemyState : AnimationState<RunningEnemyController>
  {
  }
}
