/*
 * Ready state's transition rules. While the player is dead, it does nothing. Melee detection goes
 * to Attack. It switches to Fire only when the ranged sensor is active, the gun and ball exist and
 * the ball has not been fired. Otherwise it stays.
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
public class StaticEnemyWithGunStateReady : StaticEnemyWithGunState
{
public override void CheckStateChange ()
{
  if (this.Controller.Behavior.IsPlayerDead)
    return;
  StaticEnemyWithGunBehavior behavior = this.Behavior;
  if (behavior.IsMeleeSensorActive) {
    this.Controller.SetState<StaticEnemyWithGunStateAttack> ();
  } else {
    // For example, once Fired is true this always returns, so the enemy waits in Ready until the
    // melee sensor triggers Attack.
    if (!behavior.IsRangedSensorActive || behavior.Cannonball == null || (behavior.Gun == null || behavior.Fired))
      return;
    this.Controller.SetState<StaticEnemyWithGunStateFire> ();
  }
}
}
}
