/*
 * Common base for every player state, giving each one the behavior's options and shared actions.
 * Each frame, BeforeUpdate first checks for death, and AfterUpdate then calls the state's
 * CheckStateChange override, where subclasses put movement and transitions. Harm raises a circular
 * attack event around the player through the scene's behavior event manager.
 */
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Platform;
using System.Collections.Generic;

namespace StandartBehaviors.Strongmen.Player
{
    public abstract class PlayerState : AnimationState<PlayerController>
    {
        public EventDataPlayerCirlceAttack EventDataPlayerAttack = new EventDataPlayerCirlceAttack(string.Empty);

        public PlayerArcadeBehaviorOptions Options => Controller.Behavior.SkeletonOptions;

        public PlayerArcadeBehaviorInternalOptions InternalOptions => Controller.Behavior.InternalOptions;

        public void Harm()
        {
            EventDataPlayerAttack.DamageSourceName = Controller.Behavior.Sender.Name;
            EventDataPlayerAttack.Center = Controller.Behavior.AbsolutePosition + InternalOptions.SensorsOffset;
            EventDataPlayerAttack.Radius = InternalOptions.HarmRadius;
            // Each state keeps and reuses its own event object. The hit sound and starting player
            // are set only on the first Harm, while name, centre, radius and attack index are
            // refreshed on every call.
            if (EventDataPlayerAttack.HitSound == null)
            {
                EventDataPlayerAttack.HitSound = SoundSourceFactory.CreateSoundSource(InternalOptions.SoundSourceHit);
            }
            if (EventDataPlayerAttack.PlayerStarter == null)
            {
                EventDataPlayerAttack.PlayerStarter = Controller.Behavior;
            }
            EventDataPlayerAttack.AttackIndex = Controller.Behavior.AttackIndex;
            Controller.Behavior.Scene.BehaviorEventsManager.RiseEvent(EventDataPlayerAttack);
        }

        public void HandleSpeed(bool jump)
        {
            Controller.Behavior.LinearVelocityX = InternalOptions.RunVelocity;
        }

        /// <summary>
        /// Always returns false, so callers go on past their guard on it.
        /// </summary>
        public bool HandleDamage(bool fly)
        {
            return false;
        }

        public override void BeforeUpdate()
        {
            // Health below 0.001 counts as dead. The not-already-defeated check makes the defeat
            // event, the state change and the analytics event happen once instead of on every
            // later frame.
            if (Controller.Behavior.EventDataPlayerHealth.Health < 0.001f && !(Controller.CurrentState is PlayerStateDefeat))
            {
                Controller.Behavior.RiseDefeat();
                Controller.SetState<PlayerStateDefeat>();

				var parameters = new Dictionary<string, string>();
				if (!string.IsNullOrEmpty(Controller.Behavior.Killer))
				{
					parameters.Add("killer", Controller.Behavior.Killer);
				}
				// The event name is the scene name plus a suffix, and the killer parameter is sent
				// only when it is known.
				PlatformFacade.Analytics.Event(Controller.Behavior.Scene.Name + "_player_death", parameters);
            }
        }

	    public override void AfterUpdate()
	    {
		    CheckStateChange();
		}

	    public virtual void CheckStateChange()
	    {

        }
    }
}
