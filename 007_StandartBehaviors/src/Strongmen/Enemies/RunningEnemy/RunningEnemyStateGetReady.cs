/*
 * Wind-up state. When it activates, it first runs base activation and then plays the extra
 * GetReady1 voice through the controller's sound controller. That voice comes on top of the
 * state's own Sound. The behavior leaves this state for Run once its animation stops.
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
  public class RunningEnemyStateGetReady : RunningEnemyState
  {
    public override void StateActivated()
    {
      // Base activation runs first, so the extra voice follows the state's standard start-up.
      base.StateActivated();
      this.Controller.SoundController.PlayVoice(this.Controller.Behavior.Options.InternalOptions.SoundSourceGetReady1);
    }
  }
}
