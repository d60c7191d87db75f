/*
 * Drives a ground enemy that waits idle, winds up when its ranged sensor is active, then runs in
 * the negative X direction at a fixed speed until it is hit. OnLoad adds the enemy to the level
 * totals, builds the controller and enters Idle. Each frame, OnUpdateFrame chooses the next state
 * from the sensor and the wind-up animation, applies run velocity, compares the reported player
 * position with the attack radius and then updates the controller. HandleDamage switches to Defeat
 * only once and counts the kill.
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
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  public class RunningEnemyBehavior : PhysicalCirleEnemyBehaviorBase<RunningEnemyBehaviorSharedOptions, RunningEnemyBehaviorInternalOptions>, IBehaviorAnimationContainer
  {
    public RunningEnemyOptions EnemyOptions;

    public RunningEnemyController Controller;

    public override void OnLoad(LoadArgs e)
    {
      // Each loaded instance adds one to the level's enemy total; HandleDamage adds to the
      // matching kill counters.
      SharedData.LevelPiratesCount = SharedData.LevelPiratesCount + 1;
      base.OnLoad(e);
      // This must be set before the controller is built, because its constructor reads the
      // animation names from EnemyOptions. The `as` cast gives null if the skeleton's native data
      // is of another type.
      this.EnemyOptions = this.Options.InternalOptions.EnemySkeleton.NativeDataModel as RunningEnemyOptions;
      this.Controller = new RunningEnemyController(this);
      // Enters Idle and runs one controller update right away, before the first frame arrives.
      this.Controller.SetState<RunningEnemyStateIdle>();
      this.Controller.Update();
    }

    public override void HandleDamage()
    {
      // Makes damage idempotent: a second hit while defeated neither recounts the kill nor
      // re-enters Defeat.
      if (this.Controller.CurrentState is RunningEnemyStateDefeat)
        return;
      // Clears the horizontal speed the Run branch keeps setting, so the defeated body does not
      // keep sliding.
      this.Sender.PhisicalBody.LinearVelocityX = 0.0f;
      this.Controller.SetState<RunningEnemyStateDefeat>();
      SharedData.PiratesKilled = SharedData.PiratesKilled + 1;
      SharedData.LevelPiratesKilled = SharedData.LevelPiratesKilled + 1;
    }

    public override void OnUpdateFrame()
    {
      // Falls back to Idle if no state is current.
      if (this.Controller.CurrentState == null)
        this.Controller.SetState<RunningEnemyStateIdle>();
      // Once defeated, only the controller is updated. Sensor checks, velocity and the attack test
      // are all skipped.
      if (this.Controller.CurrentState is RunningEnemyStateDefeat)
      {
        this.Controller.Update();
      }
      else
      {
        // With the sensor on, Idle goes to GetReady, and GetReady goes to Run once its animation
        // stops. Run stays as it is. With the sensor off, any state other than Defeat, Run
        // included, drops back to Idle.
        if (this.IsRangedSensorActive)
        {
          if (this.Controller.CurrentState is RunningEnemyStateIdle)
            this.Controller.SetState<RunningEnemyStateGetReady>();
          else if (this.Controller.CurrentState is RunningEnemyStateGetReady && !(this.Controller.CurrentState as RunningEnemyStateGetReady).IsAnimationExecuting())
            this.Controller.SetState<RunningEnemyStateRun>();
        }
        else
          this.Controller.SetState<RunningEnemyStateIdle>();
        if (this.Controller.CurrentState is RunningEnemyStateRun)
        {
          this.Sender.PhisicalBody.LinearVelocityX = -this.Options.InternalOptions.RunVelocity;
          this.Controller.SetState<RunningEnemyStateRun>();
          // Gives null when no player-position event is pending for this listener, and the attack
          // test is then skipped.
          EventDataPlayerChangePosition eventData = this.Sender.Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);
          if (eventData != null)
          {
            Vector v = new Vector(eventData.PlayerPositionX, eventData.PlayerPositionY, eventData.PlayerPositionZ);
            // Compares straight-line distance with the radius. For example, with a radius of 100
            // and the player 50 units away, 100 >= 50, so the attack event is raised.
            if (this.Options.InternalOptions.AttackRadius >= (v - this.Sender.AbsolutePosition).GetLength())
            {
              EventDataEnemyCirlceAttack data = new EventDataEnemyCirlceAttack(this.Sender.Name);
              data.Center = this.Sender.PhisicalBody.Position;
              data.Radius = this.Options.InternalOptions.AttackRadius;
              this.Scene.BehaviorEventsManager.RiseEvent<EventDataEnemyCirlceAttack>(data);
              // Zeroing the radius after the event means later frames compare against 0. The
              // attack therefore fires once, unless the distance is exactly 0. This value is
              // written back into the shared options.
              this.Options.InternalOptions.AttackRadius = 0.0f;
            }
          }
          this.ProcessSteps();
        }
        this.Controller.Update();
      }
    }

    /// <summary>
    /// Implements IBehaviorAnimationContainer by looking up an animation by name on the enemy
    /// skeleton.
    /// </summary>
    public BasicAnimation FindAnimation(string name)
    {
      return this.Options.InternalOptions.EnemySkeleton.FindComponent<BasicAnimation>(name);
    }

    /// <summary>
    /// Does nothing when no step-particle dummy is configured.
    /// </summary>
    public void StopSteps()
    {
      Dummy particlesSytemSteps = this.Options.InternalOptions.ParticlesSytemSteps;
      if (particlesSytemSteps == null)
        return;
      particlesSytemSteps.StopChildsEmitters();
    }

    /// <summary>
    /// Emits step particles only while the enemy is grounded and not defeated, and stops the
    /// emitters otherwise. A null dummy turns this off.
    /// </summary>
    public void ProcessSteps()
    {
      Dummy particlesSytemSteps = this.Options.InternalOptions.ParticlesSytemSteps;
      if (particlesSytemSteps == null)
        return;
      if (this.IsOnGround && !(this.Controller.CurrentState is RunningEnemyStateDefeat))
        particlesSytemSteps.ExecuteChildsEmitters();
      else
        particlesSytemSteps.StopChildsEmitters();
    }
  }
}
