/*
 * Controls a stationary enemy that turns toward the player, may fire one cannonball from a
 * detachable gun, and plays attack sounds from skeleton animation events. OnLoad prepares both
 * skeletons and, when firing is allowed, moves the gun and ball into the layer. It pins the ball
 * with a fixed joint, subscribes to animation events and starts the controller in Idle. States
 * read Fired, Gun, Cannonball and GunFire to pick between firing and getting ready. The gun's
 * "fire" event releases the ball, and a ball that hits the player raises a damage event.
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
using Moon.Framework.Physics.Portable;
using System;
using System.Linq;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
  public class StaticEnemyWithGunBehavior : EnemyBehaviorBase<StaticEnemyWithGunBehaviorSharedOptions, StaticEnemyWithGunBehaviorInternalOptions>, IBehaviorAnimationContainer
  {
    /// <summary>
    /// Becomes true once the ball has been released. After that, states stop entering Fire or
    /// starting the gun animation.
    /// </summary>
    public bool Fired;

    public Skeleton Gun;

    public Skeleton EnemySkeleton;

    public Vector CannonballPosition;

    public VisualObject Cannonball;

    public MoonFixedJoint CannonballJoint;

    public SkeletonAnimation GunFire;

    /// <summary>
    /// Set by a "fire" event from either the body skeleton or the gun.
    /// </summary>
    public bool FireEventFired;

    private StaticEnemyWithGunController _controller;

    public StaticEnemyWithGunGunOptions GunOptions;

    public StaticEnemyWithGunSkeletonOptions SkeletonOptions;

    /// <summary>
    /// Set by the gun's "attack" and "sound_fire" events.
    /// </summary>
    public bool AttackFired;

    /// <summary>
    /// Moves a child from the enemy into the enemy's layer. Its scale is multiplied by the enemy's
    /// scale, so its size stays the same: a parent scale of 2 and a child scale of 0.5 give 1.0 in
    /// the layer. The scale is read before removal.
    /// </summary>
    public void ExtractChild(VisualObject child)
    {
      Vector scale = child.Transform.Scale;
      this.Sender.RemoveObject(child);
      child.Transform.Scale = this.Sender.Transform.Scale * scale;
      this.Sender.GetLayer().AddObject(child);
    }

    public override void OnLoad(LoadArgs e)
    {
      SharedData.LevelPiratesCount = SharedData.LevelPiratesCount + 1;
      this.Gun = this.Options.InternalOptions.Gun;
      this.Gun.SetSetupSlotsToStartapPose(true);
      this.Gun.SetStaticBounds(true);
      this.Cannonball = this.Options.InternalOptions.Ammo;
      this.EnemySkeleton = this.Options.InternalOptions.Skeleton;
      this.EnemySkeleton.SetSetupSlotsToStartapPose(true);
      this.EnemySkeleton.SetStaticBounds(true);
      this.GunOptions = this.Gun.NativeDataModel as StaticEnemyWithGunGunOptions;
      this.SkeletonOptions = this.EnemySkeleton.NativeDataModel as StaticEnemyWithGunSkeletonOptions;
      // With firing disabled, the gun and ball are hidden and set to null. The gun setup below is
      // then skipped, and the states send ranged detection to GetReady instead of Fire.
      if (!this.Options.AllowFire)
      {
        this.Cannonball.Visible = false;
        this.Gun.Visible = false;
        this.Cannonball = null;
        this.Gun = null;
      }
      if ((object) this.Gun != null && (object) this.Cannonball != null)
      {
        this.ExtractChild(this.Gun);
        this.ExtractChild(this.Cannonball);
        // The ball stays hidden until fired. CannonballPosition records its starting absolute
        // position.
        this.Cannonball.Visible = false;
        this.CannonballPosition = this.Cannonball.AbsolutePosition;
        // Circle fixture with radius 30 and category Cannonball. Its name is what the collision
        // handler later uses to find this fixture.
        SensorComponentExtensions.AddCircleFixture(this.Cannonball, "cannonballFixture", Vector.Empty, 30f, ObjectCategory.Cannonball, ObjectCategory.None).Bonce = 0.5f;
        this.Cannonball.CreateCollider();
        // The fixed joint holds the ball in place until the fire handler removes it.
        this.CannonballJoint = this.Cannonball.PhisicalBody.AddFixedJoint(1E+05f);
        this.CannonballJoint.SetPosition(this.Cannonball.AbsolutePosition);
        // Takes the first SkeletonAnimation on the gun. The gun must have one, because the next
        // lines use it without a null check.
        this.GunFire = Enumerable.FirstOrDefault<SkeletonAnimation>(Enumerable.OfType<SkeletonAnimation>(this.Gun.Components));
        // Not circled, so the fire animation plays once per StartAsync.
        this.GunFire.Circled = false;
        this.GunFire.AnimationSetTime(0.001f);
        this.Gun.AnimationEventFired += new EventHandler<AnimationEventArgs>(this.AnimationGunEventFired);
      }
      // The body skeleton's events are subscribed whether or not a gun exists.
      this.EnemySkeleton.AnimationEventFired += new EventHandler<AnimationEventArgs>(this.AnimationEventFired);
      this._controller = new StaticEnemyWithGunController(this);
      this._controller.SetState<StaticEnemyWithGunStateIdle>();
      this._controller.Update();
    }

    /// <summary>
    /// Handles gun animation events. "attack" sets AttackFired. "sound_fire" plays the gun sound
    /// and also sets AttackFired. "fire" goes on to release the ball, and any other event is
    /// ignored.
    /// </summary>
    private void AnimationGunEventFired(object sender, AnimationEventArgs e)
    {
      string eventName = e.EventName;
      if (!(eventName == "attack"))
      {
        if (!(eventName == "sound_fire"))
        {
          if (!(eventName == "fire"))
            return;
        }
        else
        {
          this._controller.SoundController.PlaySound(this.Options.InternalOptions.SoundSourceGunFire, false);
          this.AttackFired = true;
          return;
        }
      }
      else
      {
        this.AttackFired = true;
        return;
      }
      // The flag is set just before the check, so in practice only Fired blocks a release, and the
      // ball leaves at most once.
      this.FireEventFired = true;
      if (!this.FireEventFired || this.Fired)
        return;
      this.Fired = true;
      this.Cannonball.Visible = true;
      this.CannonballJoint.Remove();
      // Launch direction follows the sign of ScaleX: a negative scale gives (10, 3), otherwise
      // (-10, 3).
      if (this.Sender.ScaleX < 0.0)
        this.Cannonball.PhisicalBody.LinearVelocity = new Vector(10f, 3f);
      else
        this.Cannonball.PhisicalBody.LinearVelocity = new Vector(-10f, 3f);
      this.Cannonball.PhisicalBody.OnCollision += new CollisionEventHandler((a, b, contact) =>
      {
        // Finds the ball's fixture by the name in its UserData and treats the other fixture as the
        // one it hit. Its collision group is set to None on contact, and the player-damage event
        // is raised only when the other fixture belongs to the Player category.
        MoonFixture cannonballFixture = a.UserData is Fixture && (a.UserData as Fixture).Name == "cannonballFixture" ? a : b;
        MoonFixture otherFixture = (object) cannonballFixture == (object) a ? b : a;
        cannonballFixture.CollisionGroup = MoonCollisionGroup.None;
        if (otherFixture.GetObjectCategory() == ObjectCategory.Player)
        {
          this.Scene.BehaviorEventsManager.RiseEvent<EventDataPlayerDamageContact>(new EventDataPlayerDamageContact(this.Sender.Name));
        }
        return true;
      });
    }

    /// <summary>
    /// Picks an index with MathF.Random and hands the sound to PlaySound, which skips null entries.
    /// </summary>
    public void PlayRandomSound(SoundComponent[] sound)
    {
      int index = MathF.Random(0, sound.Length - 1);
      this.PlaySound(sound[index]);
    }

    public void PlaySound(SoundComponent sound)
    {
      if (sound == null)
        return;
      sound.Play(false);
    }

    /// <summary>
    /// Handles body skeleton events. "attack" plays the attack sound. "fire" only sets
    /// FireEventFired, while releasing the ball is done by the gun handler.
    /// </summary>
    private void AnimationEventFired(object sender, AnimationEventArgs e)
    {
      switch (e.EventName)
      {
        case "attack":
          this._controller.SoundController.PlaySound(this.Options.InternalOptions.SoundSourceAttack, false);
          break;
        case "fire":
          this.FireEventFired = true;
          break;
      }
    }

    /// <summary>
    /// Guarded so a defeated enemy is not counted or announced twice. The EnemyDefeat event is
    /// raised before the switch to Defeat.
    /// </summary>
    public override void HandleDamage()
    {
      if (this._controller.CurrentState is StaticEnemyWithGunStateDefeat)
        return;
      SharedData.PiratesKilled = SharedData.PiratesKilled + 1;
      SharedData.LevelPiratesKilled = SharedData.LevelPiratesKilled + 1;
      this.Scene.BehaviorEventsManager.RiseEvent<EventDataEnemyDefeat>(EventDataEnemyDefeat.GetData(this));
      this._controller.SetState<StaticEnemyWithGunStateDefeat>();
    }

    public override void OnUpdateFrame()
    {
      if (this._controller.CurrentState == null)
        this._controller.SetState<StaticEnemyWithGunStateIdle>();
      // LookAtPlayer is skipped once defeated, but the controller still updates.
      if (!(this._controller.CurrentState is StaticEnemyWithGunStateDefeat))
        this.LookAtPlayer();
      this._controller.Update();
    }

    /// <summary>
    /// Looks up animations on the body skeleton only, not on the gun.
    /// </summary>
    public BasicAnimation FindAnimation(string name)
    {
      return this.EnemySkeleton.FindComponent<BasicAnimation>(name);
    }
  }
}
