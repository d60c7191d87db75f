/*
 * Turns a prefab into a pit that breaks once. On load it adds a circular player sensor and a
 * collider and creates the destroy sound. The first sensor contact hides the intact visual and
 * shows the destroyed one, fades the front object, restarts the destroy particles and plays the
 * sound. The internal options hold these object references, the sensor radius and the fade time,
 * and they draw the sensor circle in the editor. Any optional reference left null is skipped.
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
using StandartBehaviors.Strongmen.Enemies;

namespace StandartBehaviors.Strongmen.Misc
{  
#region Behavior

  public class PitBehavior : PrefabBehavior<PitBehaviorSharedOptions>,
    ILoadBehavior
  {
    /// <summary>
    /// Set by the first contact; every later contact returns at once, so the break effects run one
    /// time.
    /// </summary>
    private bool _destroyed;
    private Sensor _sensor;
    private ISoundSource _soundDestroy;

    public void Load(LoadArgs e)
    {
      // The sensor is centred on the object and uses the configured radius; its Contact event is
      // the only thing that starts the break.
      _sensor = Sender.AddCircleSensorPlayer("_sensor", Vector.Empty, Options.InternalOptions.SensorRadius);
      _soundDestroy = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSourceDestroy);      

      Sender.CreateCollider();
      // Reset on every Load and before the handler is attached, so a loaded pit always starts
      // intact.
      _destroyed = false;
      _sensor.Contact += Contact;
    }

    private void Contact(object sender, ContactArgs contactArgs)
    {
      // The flag is set before any effect runs, so nothing in the effect code can start the break
      // a second time.
      if(_destroyed)
        return;
      _destroyed = true;

      if(Options.InternalOptions.AnimatorIntact != null)
      {
        Options.InternalOptions.AnimatorIntact.Visible = false;
        Options.InternalOptions.AnimatorIntact.ImmediateRiseTransformChanged();
      }

      if(Options.InternalOptions.AnimatorDestroyed != null)
      {
        Options.InternalOptions.AnimatorDestroyed.Visible = true;
        Options.InternalOptions.AnimatorDestroyed.ImmediateRiseTransformChanged();
      }

      if(Options.InternalOptions.FrontObject != null)
      {
        // Fades the front object to alpha 0 over FrontFadingTime, which is 0.5 unless configured.
        Options.InternalOptions.FrontObject.AlphaAnimation.SetAlpha(0, Options.InternalOptions.FrontFadingTime);
        Options.InternalOptions.FrontObject.AlphaAnimation.Start();
      }

      if(Options.InternalOptions.ParticlesSystemDestroy != null)
      {
        Options.InternalOptions.ParticlesSystemDestroy.RestartChildsEmitters();
      }

      // The null-conditional call skips the sound when no sound source was created.
      _soundDestroy?.Play(false);
    }
  }
#endregion

#region Behavior Options
  
  [GenerateBooster]
  public class PitBehaviorSharedOptions : BasicPrefabBehaviorOptions<PitBehaviorInternalOptions>
  {
    
  }
#endregion

#region Behavior Internal Options


  [GenerateBooster]
  public class PitBehaviorInternalOptions : PrefabInternalOptions,
    IPrefabOptionsEditorRender
  {
    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject AnimatorIntact { get; set; }
    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject AnimatorDestroyed { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public VisualObject FrontObject { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public Dummy ParticlesSystemDestroy { get; set; }

    [MoonTypeConverter("CustomObject")]
    [MoonTypeEditor("CustomVisualObject")]
    public Dummy SoundSourceDestroy { get; set; }

    /// <summary>
    /// Radius of the player sensor and of the editor preview circle; it has no default, so it stays
    /// 0 unless set.
    /// </summary>
    public float SensorRadius { get; set; }

    private float _frontFadingTime = 0.5f;
    public float FrontFadingTime
    {
      get { return _frontFadingTime; }
      set { _frontFadingTime = value; }
    }

    /// <summary>
    /// Editor-only preview that draws the sensor area in blue around the object's absolute
    /// position.
    /// </summary>
    public void EditorRender(PrefabOptionsEditorRenderArgs e)
    {
      var center = e.Context.AbsolutePosition;
      e.Canvas.DrawCircle(Color.Blue, center, SensorRadius);
    }
  }
#endregion

#region Animators

	/// <summary>
	/// Animator data that carries the name of the destroy animation.
	/// </summary>
	public class PitAnimatorOptions : EnemyNativeDataBase
	{
    [MoonTypeConverter("AnimationName")]
    public string AnimationNameDestroy { get; set; }

	}
#endregion
}
