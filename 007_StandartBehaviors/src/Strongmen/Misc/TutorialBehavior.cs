/*
 * Runs a one-shot tutorial when the player enters a circular sensor. On contact it raises the
 * start events, slows the scene, shows the fader, the text and the help for the expected tap, and
 * registers a PlayerActionWaiter. When the player acts, the waiter's callback raises the finish
 * events, restores a time scale of 1 and hides everything again. TimeAnimations and
 * PlayerActionWaiter do the per-frame work through the scene's update list.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects;

namespace StandartBehaviors.Strongmen.Misc
{
    public class TutorialBehavior : PrefabBehavior<TutorialBehaviorSharedOptions>, ILoadBehavior, IMotionBehavior
	{
        private bool _waitForUserAction;
        private Sensor _sensor;

		public void Load(LoadArgs e)
		{
            // The sensor uses the internal Radius and reacts only to objects in the Player
            // category.
            _sensor = e.Sender.AddCircleSensor("_sensorStartTutorial", Moon.Framework.Mathematics.Vector.Empty,
                Options.InternalOptions.Radius, ObjectCategory.Player, ObjectCategory.None);

			_sensor.Contact = Contact;

			e.Sender.CreateCollider();
		}

		async void Contact(object sender, ContactArgs contactArgs)
		{
			if (!Sender.Enabled)
				return;

			// Disabling the sensor first keeps further contacts from starting the tutorial again.
			_sensor.Enabled = false;

			if (Options.InternalOptions.StartTutorial != null)
            	await Options.InternalOptions.StartTutorial.Rise(Sender);

            if (Options.StartTutorial != null)
            	await Options.StartTutorial.Rise(Sender);

			// Enabled is checked again because the awaited start events take time, and the object
			// can be disabled meanwhile.
			if (!Sender.Enabled)
				return;

			// Period 0 makes this animator apply SlowMotion on its first update.
			var timeAnimator = new TimeAnimations()
			{
				From = Scene.GetTimeScale(),
				To = Options.InternalOptions.SlowMotion,
                Period = 0,
				Scene = Scene
			};

			Scene.AddUpdateObject(timeAnimator);

			Scene.AddUpdateObject(new PlayerActionWaiter
			{
				Scene = Scene,
				UserAction = Options.Action,
				PositionX = Sender.AbsolutePosition.x,
				PositionY = Sender.AbsolutePosition.y,
				PositionZ = Sender.AbsolutePosition.z,
				Action = async () =>
				{
					if (Options.InternalOptions.FinishTutorial != null)
						await Options.InternalOptions.FinishTutorial.Rise(Sender);

					if (Options.FinishTutorial != null)
						await Options.FinishTutorial.Rise(Sender);
                    
					// The slow-motion animator is removed before the restoring one is added, so it
					// cannot keep setting SlowMotion alongside the animator that restores a scale
					// of 1.
					Scene.RemoveUpdateObject(timeAnimator);
					Scene.AddUpdateObject(new TimeAnimations()
					{
						From = Scene.GetTimeScale(),
						To = 1,
                        Period = 0,
						Scene = Scene
					});

				    if (Options.InternalOptions.TextObject != null)
				        Options.InternalOptions.TextObject.Visible = false;

                    if (Options.InternalOptions.LeftTapHelp != null)
                        Options.InternalOptions.LeftTapHelp.Visible = false;

                    if (Options.InternalOptions.RightTapHelp != null)
                        Options.InternalOptions.RightTapHelp.Visible = false;

                    if (Options.InternalOptions.Fader != null)
				    {
						// Fades the fader to alpha 0.01 over 0.3, then hides it.
						Options.InternalOptions.Fader.AlphaAnimation.SetAlpha(0.01f, 0.3f);
				        await Options.InternalOptions.Fader.AlphaAnimation.StartAsync();
				        Options.InternalOptions.Fader.Visible = false;
				    }
				}
			});
            
            _waitForUserAction = true;

			if (Options.InternalOptions.Fader != null)
			{
				Options.InternalOptions.Fader.Visible = true;
				Options.InternalOptions.Fader.ColorA = 0.01f;
				// The fade-in duration is multiplied by SlowMotion, giving 0.3 × 0.1 = 0.03 with
				// the default value.
				Options.InternalOptions.Fader.AlphaAnimation.SetAlpha(0.7f, 0.3f * Options.InternalOptions.SlowMotion);
				await Options.InternalOptions.Fader.AlphaAnimation.StartAsync();
			}

            if (Options.InternalOptions.TextObject != null)
			{
				Options.InternalOptions.TextObject.Text = Options.Text;
				Options.InternalOptions.TextObject.Visible = true;
				Options.InternalOptions.TextObject.RiseChanged();
            }

            if (Options.InternalOptions.LeftTapHelp != null)
            {
                // Only the help that matches Options.Action is shown. It is placed at the camera
                // position but keeps its own Z.
                Options.InternalOptions.LeftTapHelp.Visible = Options.Action == UserAction.LeftTap;
                var position = Scene.Camera.AbsolutePosition;
                position.Z = Options.InternalOptions.LeftTapHelp.AbsolutePosition.Z;
                Options.InternalOptions.LeftTapHelp.AbsolutePosition = position;
                Options.InternalOptions.LeftTapHelp.RiseChanged();
            }

            if (Options.InternalOptions.RightTapHelp != null)
            {
                Options.InternalOptions.RightTapHelp.Visible = Options.Action == UserAction.RightTap;
                var position = Scene.Camera.AbsolutePosition;
                position.Z = Options.InternalOptions.RightTapHelp.AbsolutePosition.Z;
                Options.InternalOptions.RightTapHelp.AbsolutePosition = position;
                Options.InternalOptions.RightTapHelp.RiseChanged();
            }
        }

		public void Motion(MotionArgs e)
		{
		}
	}
}
