/*
 * A trigger prefab that an attack or presence in its circular sensor can activate. Activation
 * plays an animation and sound, raises the Activated event and sets Enabled on the
 * ActivationObject's ITriggerBehavior; deactivation reverses this. UpdateFrame keeps the idle or
 * activated-idle animation running and then calls TestActivation. The sensor is disabled while the
 * activation animation plays and is re-enabled in that animation's completion callback, which also
 * records whether the trigger rests in activated idle. In switch mode the trigger copies the
 * target's state and toggles it one time only.
 */
using Moon.Framework;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Misc
{
  #region Behavior
  public class TriggerBehavior : PrefabBehavior<TriggerBehaviorSharedOptions>,
    ILoadBehavior,
    IUpdateFrameBehavior,
    IBehaviorAnimationContainer
  {
    private Sensor _sensor;

    private BasicAnimation _idle;
    private BasicAnimation _activatedIdle;
    private BasicAnimation _activated;
    private ISoundSource _activatedSound;

    private bool _isActivated;
    private bool _isActivatedIdle;
    private bool _switched;
    /// <summary>
    /// The last attack index that was handled. It starts at -1, so the first non-negative index is
    /// always new, and each attack is processed once.
    /// </summary>
    private int _attakIndex = -1;

    public void Load(LoadArgs e)
    {
      // The circle sensor reacts to both enemies and the player.
      _sensor = Sender.AddCircleSensor("_sensor", Vector.Empty, Options.InternalOptions.Radius, ObjectCategory.Enemy, ObjectCategory.Player);



      Sender.CreateCollider();
      // If the native data is not TriggerAnimatorOptions, the three animations stay null, and
      // every later use checks for null.
      var options = Options.InternalOptions.Animator.NativeDataModel as TriggerAnimatorOptions;
      if (options != null)
      {
        _idle = FindAnimation(options.AnimationNameIdle);
        _activated = FindAnimation(options.AnimationNameActivated);
        _activatedIdle = FindAnimation(options.AnimationNameActivatedIdle);
      }

      // Created on every load, but played only when an activation animation exists.
      _activatedSound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSourceActivated);


      _isActivated = false;
      _isActivatedIdle = false;
      _switched = false;
	  }

    /// <summary>
    /// When there is no activation animation, or it is already executing, no callback is registered
    /// and the sensor stays disabled after this call.
    /// </summary>
    public void Activate()
    {
      if (_isActivated)
        return;
      if (Options.Activated != null)
        Options.Activated.Rise(Sender);
      _isActivated = true;
      _sensor.Enabled = false;
      if(_activated != null)
      {
        if (!_activated.Executing)
        {
          _activated.Reversed = false;
          _activated.StartAsync().Callback = o =>
          {
            _isActivatedIdle = true;
            _sensor.Enabled = true;
          };
        }

        _activatedSound.Play(false);
      }

      if(Options.ActivationObject != null)
      {
        var trigger = Options.ActivationObject.BehaviorInstance as ITriggerBehavior;
        if(trigger != null)
        {
          trigger.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Mirrors Activate. It plays the same animation reversed, its callback clears
    /// _isActivatedIdle, and it raises no event.
    /// </summary>
    public void Deactivate()
    {
      if (!_isActivated)
        return;
      _isActivated = false;
      _sensor.Enabled = false;
      if (_activated != null)
      {
        if (!_activated.Executing)
        {
          _activated.Reversed = true;
          _activated.StartAsync().Callback = o =>
          {
            _isActivatedIdle = false;
            _sensor.Enabled = true;
          };
        }
        _activatedSound.Play(false);
      }

      if (Options.ActivationObject != null)
      {
        var trigger = Options.ActivationObject.BehaviorInstance as ITriggerBehavior;
        if (trigger != null)
        {
          trigger.Enabled = false;
        }
      }
    }

    /// <summary>
    /// Checks run in order: sensor enabled, not already switched, then sensor active.
    /// </summary>
    public void TestActivation()
    {
      if (!_sensor.Enabled)
        return;
      if (_switched)
        return;
      if (_sensor.IsActive)
      {
        if (Options.ActivateOnAttack)
        {
          var cirlceAttackEvent = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerCirlceAttack>(this);
          if (cirlceAttackEvent != null)
          {
            // Negative attack indices are ignored.
            if(cirlceAttackEvent.AttackIndex < 0)
              return;
            if (_attakIndex == cirlceAttackEvent.AttackIndex)
              return;

            // The index is stored before the hit test, so an attack that misses is not tested
            // again.
            _attakIndex = cirlceAttackEvent.AttackIndex;
            if (cirlceAttackEvent.HasCollistion(Sender.AbsolutePosition, Options.InternalOptions.Radius))
            {
              if (Options.IsSwitch)
              {
                Switch();
              }
              else
              {
                // The toggle follows _isActivatedIdle, which changes only when an animation
                // finishes, so a hit during the animation cannot reach this line because the
                // sensor is disabled.
                if(_isActivatedIdle)
                {
                  Deactivate();
                }else
                {
                  Activate();  
                }
                
              }
            }
          }
        }
        else
        {
          // Without ActivateOnAttack, presence in the active sensor is enough, and only activation
          // is possible.
          if (Options.IsSwitch)
          {
            Switch();
          } else
          {
            Activate();
          }
        }
      }
    }

    /// <summary>
    /// Copies the target's Enabled into _isActivated so the guard in Activate or Deactivate lets
    /// the flip through. Example: with the target enabled, _isActivated becomes true and Deactivate
    /// sets the target to false. _switched is reset only in Load, so switching happens once.
    /// </summary>
    private void Switch()
    {
      var trigger = Options.ActivationObject?.BehaviorInstance as ITriggerBehavior;
      if (trigger == null)
        return;
      _isActivated = trigger.Enabled;
      _switched = true;
      if (trigger.Enabled)
      {
        Deactivate();
      }else
      {
        Activate();
      }
    }

    /// <summary>
    /// No animation is started while the trigger is activated but not yet in activated idle, so the
    /// activation animation plays alone.
    /// </summary>
    public void UpdateFrame()
    {
      if (_isActivated)
      {
        if (_isActivatedIdle)
        {
          if (_activatedIdle != null)
          {
            if (!_activatedIdle.Executing)
            {
              _activatedIdle.Start();
            }
          }
        }
      } else
      {
        if (_idle != null)
        {
          if(!_idle.Executing)
          {
            _idle.Start();
          }
        }
      }
      TestActivation();
    }

    public BasicAnimation FindAnimation(string name)
    {
      return Options.InternalOptions.Animator.FindComponent<BasicAnimation>(name);
    }
  }
#endregion
}
