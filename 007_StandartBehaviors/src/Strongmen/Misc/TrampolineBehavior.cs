/*
 * A trampoline prefab whose animations and sounds run through a state controller. Load adds a
 * rectangular sensor and a collider, reads the animator's native data, builds TrampolineController
 * and enters the enabled or disabled idle state from Options.Enabled. Each frame the controller
 * updates. When the sensor is active, the enabled idle state is current and the player's reported
 * fixture Y is above the object, the trampoline switches to the activate state and raises an event
 * carrying the jump velocity. Triggers toggle it through the Enabled property, which plays the
 * enable or disable transition.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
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

  public class TrampolineBehavior : PrefabBehavior<TrampolineBehaviorSharedOptions>,
    ILoadBehavior,
    IUpdateFrameBehavior,
    ITriggerBehavior,
    IBehaviorAnimationContainer
  {

    /// <summary>
    /// Public because the TrampolineController constructor reads its animation names from here, so
    /// it must be assigned before the controller is built.
    /// </summary>
    public TrampolinAnimatorOptions AnimatorOptions;
    private bool _enabled;
    /// <summary>
    /// One event object is reused for every launch; only JumpVelocity is rewritten before each
    /// raise.
    /// </summary>
    private EventDataPlayerTramploline _tramploline = new EventDataPlayerTramploline();
    private TrampolineController _controller;

    private Sensor _sensor;

    public void Load(LoadArgs e)
    {
      // The rectangle is SizeX by SizeY, 64 by 32 by default, and the sensor is created with
      // ObjectCategory.Enemy.
      _sensor = Sender.AddRectSensor("_sensor", Vector.Empty, Options.InternalOptions.SizeX, Options.InternalOptions.SizeY, ObjectCategory.Enemy);

      Sender.CreateCollider();
      // Must run before the controller is constructed below, because the constructor takes every
      // state's animation name from AnimatorOptions.
      AnimatorOptions = (Options.InternalOptions.Animator.NativeDataModel as TrampolinAnimatorOptions);
      _controller = new TrampolineController(this);
      // Load enters a looping idle state instead of the enable or disable transition, so no
      // transition sound plays at start.
      _enabled = Options.Enabled;
      if (_enabled)
      {
        _controller.SetState<TrampolineStateIdleEnabled>();
      }
      else
      {
        _controller.SetState<TrampolineStateIdleDisabled>();

      }
    }

    public void UpdateFrame()
    {
      // The controller updates first, so the state test below sees this frame's state.
      _controller.Update();
      // A launch needs the enabled idle state. While the activate, enable or disable state is
      // current the check is skipped, so a player staying in the sensor is not relaunched every
      // frame during that state.
      if(_sensor.IsActive && _controller.CurrentState is TrampolineStateIdleEnabled)
      {
        var playerPosition = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);
        // The event can be null when nothing was reported. Example: with the player's fixture Y at
        // 120 and the trampoline at 100, the comparison passes and the launch fires.
        if(playerPosition != null && playerPosition.PlayerFixturePositionY  > Sender.PositionY)
        {
          _controller.SetState<TrampolineStateActivate>();
          _tramploline.JumpVelocity = Options.InternalOptions.JumpVelocity;
          Scene.BehaviorEventsManager.RiseEvent(_tramploline);
        }
      }



    }

    /// <summary>
    /// The setter does not compare against the old value, so assigning the same value replays the
    /// transition. It uses the controller, which Load creates.
    /// </summary>
    public bool Enabled
    {
      get { return _enabled; }
      set
      {
        _enabled = value;
        if (value)
        {
          _controller.SetState<TrampolineStateEnable>();
        }
        else
        {
          _controller.SetState<TrampolineStateDisable>();
        }
      }
    }

    /// <summary>
    /// Finds a BasicAnimation component by name on the animator object; this serves
    /// IBehaviorAnimationContainer.
    /// </summary>
    public BasicAnimation FindAnimation(string name)
    {
      return Options.InternalOptions.Animator.FindComponent<BasicAnimation>(name);
    }
  }
#endregion

#region Behavior Options
  
  [GenerateBooster]
  public class TrampolineBehaviorSharedOptions : BasicPrefabBehaviorOptions<TrampolineBehaviorInternalOptions>,
    ITriggerBehaviorOptions
  {
    /// <summary>
    /// The starting state: true begins in enabled idle and false begins in disabled idle.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// Adds the sensor rectangle, drawn in blue at the object's absolute position, to the base
    /// editor drawing.
    /// </summary>
    public override void OnEditorRender(PrefabOptionsEditorRenderArgs e)
    {
      base.OnEditorRender(e);
      var center = e.Context.AbsolutePosition;
      e.Canvas.DrawRect(Color.Blue, center, InternalOptions.SizeX, InternalOptions.SizeY);
    }

    /// <summary>
    /// Previews in the editor the enable or disable animation that matches Enabled. A missing
    /// animator, native data or animation skips the preview, and the base synchronisation runs in
    /// every case.
    /// </summary>
    public override void OnSynchronizeOptions(IPrefabContext context)
    {
      if (InternalOptions.Animator != null)
      {
        var options = InternalOptions.Animator.NativeDataModel as TrampolinAnimatorOptions;
        if (options != null)
        {
          var animator = InternalOptions.Animator.FindComponent<BasicAnimation>(Enabled ? options.AnimationNameEnable : options.AnimationNameDisable);
          if (animator != null)
          {
            animator.Start();
          }
        }
      }
      base.OnSynchronizeOptions(context);
    }
  }

  [GenerateBooster]
  public class TrampolineBehaviorInternalOptions : PrefabInternalOptions
  {

    /// <summary>
    /// Copied into the launch event each time the trampoline activates.
    /// </summary>
    public float JumpVelocity { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    [MoonNativeData(typeof(TrampolinAnimatorOptions))]
    public VisualObject Animator { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject SoundSourceActivated { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject SoundSourceEnabled { get; set; }


    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject SoundSourceDisabled { get; set; }

    /// <summary>
    /// The default sensor size is 64 by 32.
    /// </summary>
    private float _sizeX = 64;
    private float _sizeY = 32;

    public float SizeX
    {
      get { return _sizeX; }
      set { _sizeX = value; }
    }

    public float SizeY
    {
      get { return _sizeY; }
      set { _sizeY = value; }
    }
  }
#endregion

#region Animators

	/// <summary>
	/// Animation names that TrampolineController assigns, one to each state.
	/// </summary>
	[GenerateBooster]
  public class TrampolinAnimatorOptions : BasicNativeDataModel
	{
    [MoonTypeConverter("AnimationName")]
    public string AnimationNameEnable { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameDisable { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameEnabledIdle { get; set; }

    [MoonTypeConverter("AnimationName")]
    public string AnimationNameDisabledIdle { get; set; }
    
    [MoonTypeConverter("AnimationName")]
    public string AnimationNameActivated { get; set; }
	}

  
  public class TrampolineController :
    AnimationStateController<TrampolineBehavior>
  {
    /// <summary>
    /// Registers one instance of each state type. Both idle states loop their animation. The three
    /// transition states play their animation once and get a non-looping sound made from the
    /// matching sound source option.
    /// </summary>
    public TrampolineController(TrampolineBehavior behavior, bool forceLazy = false)
      : base(behavior, forceLazy)
    {
      AddState<TrampolineStateIdleEnabled>(new TrampolineStateIdleEnabled()
      {
        AnimationCircled = true,
        AnimationName = Behavior.AnimatorOptions.AnimationNameEnabledIdle
      });

      AddState<TrampolineStateIdleDisabled>(new TrampolineStateIdleDisabled()
      {
        AnimationCircled = true,
        AnimationName = Behavior.AnimatorOptions.AnimationNameDisabledIdle
      });

      AddState<TrampolineStateEnable>(new TrampolineStateEnable()
      {
        AnimationCircled = false,
        AnimationName = Behavior.AnimatorOptions.AnimationNameEnable,
        SoundLooped = false,
        Sound = SoundSourceFactory.CreateSoundSource(Behavior.Options.InternalOptions.SoundSourceEnabled)
      });

      AddState<TrampolineStateDisable>(new TrampolineStateDisable()
      {
        AnimationCircled = false,
        AnimationName = Behavior.AnimatorOptions.AnimationNameDisable,
        SoundLooped = false,
        Sound = SoundSourceFactory.CreateSoundSource(Behavior.Options.InternalOptions.SoundSourceDisabled)
      });

      AddState<TrampolineStateActivate>(new TrampolineStateActivate()
      {
        AnimationCircled = false,
        AnimationName = Behavior.AnimatorOptions.AnimationNameActivated,
        SoundLooped = false,
        Sound = SoundSourceFactory.CreateSoundSource(Behavior.Options.InternalOptions.SoundSourceActivated)
      });

    }



  }


  /// <summary>
  /// Common base for the trampoline states that the controller registers.
  /// </summary>
  public class TrampolineState :
    AnimationState<TrampolineController>
  {

  }

  public class TrampolineStateIdleEnabled : TrampolineState
  {
    
  }

  public class TrampolineStateIdleDisabled : TrampolineState
  {
    public override void StateActivated()
    {
      base.StateActivated();
    }
  }

#endregion

}
