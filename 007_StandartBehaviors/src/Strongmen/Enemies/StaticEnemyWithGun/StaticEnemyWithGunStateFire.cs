/*
 * Firing state. On entry it plays the GetReady1 voice. On each check it goes to Attack if the
 * melee sensor is active, or else starts the gun's fire animation if it is not already running and
 * the ball has not been fired. When the state's own animation stops, it returns to Idle.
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
using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
public class StaticEnemyWithGunStateFire : StaticEnemyWithGunState
{
public override void StateActivated ()
{
  base.StateActivated ();
  this.Controller.SoundController.PlayVoice (base.Controller.Behavior.Options.InternalOptions.SoundSourceGetReady1);
}

public override void CheckStateChange ()
{
  StaticEnemyWithGunBehavior behavior = this.Behavior;
  if (behavior.IsMeleeSensorActive) {
    this.Controller.SetState<StaticEnemyWithGunStateAttack> ();
  } else {
    // GunFire is set here because Idle and Ready enter Fire only when Gun and Cannonball are both
    // non-null.
    if (!behavior.GunFire.Executing && !behavior.Fired)
      behavior.GunFire.StartAsync ();
  }
  if (this.IsAnimationExecuting ())
    return;
  this.Controller.SetState<StaticEnemyWithGunStateIdle> ();
}
}
}
