/*
 * Idle state's transition rules. While the player is dead, it stays put. Melee detection goes to
 * Attack. Ranged detection goes to Fire when the gun and ball exist and have not fired, and to
 * GetReady otherwise. With nothing detected, it stays idle.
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
public class StaticEnemyWithGunStateIdle : StaticEnemyWithGunState
{
public override void CheckStateChange ()
{
  if (this.Controller.Behavior.IsPlayerDead)
    return;
  StaticEnemyWithGunBehavior behavior = this.Behavior;
  if (behavior.IsMeleeSensorActive) {
    this.Controller.SetState<StaticEnemyWithGunStateAttack> ();
  } else {
    // After the ball has been fired, or when AllowFire removed the gun, ranged detection leads to
    // GetReady instead of Fire.
    if (behavior.IsRangedSensorActive && behavior.Cannonball != null && (behavior.Gun != null && !behavior.Fired)) {
      this.Controller.SetState<StaticEnemyWithGunStateFire> ();
      return;
    }
    if (!behavior.IsRangedSensorActive)
      return;
    this.Controller.SetState<StaticEnemyWithGunStateGetReady> ();
  }
}
}
}
