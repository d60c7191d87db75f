/*
 * Shared base for trigger behaviors. It holds flags that subclasses read and write (Executed,
 * WasTap, CameraFocused, ObjectEnabled, Inversed), creates the enable and disable sounds, plays
 * them and raises option events on a toggle, and routes a target update through an optional camera
 * focus. Subclasses call CreateSounds before RiseEvents, and call InitInversed after resolving
 * their target.
 */
using Zaldezo.Misc;
using Zaldezo.Players;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script;
using System;

namespace Zaldezo.Controls
{
	public abstract class TriggerBehaviorBase : ZaldezoAnimatorBehaviorBase<TriggerSharedOptions, TriggerInternalOptions, TriggerAnimatorOptions>
	{
		protected bool Executed;
		/// <summary>
		/// WasTap starts true and is cleared only by the non-focus path of FocusOnObject, or by
		/// subclasses.
		/// </summary>
		protected bool WasTap = true;
		protected bool CameraFocused;
		protected bool ObjectEnabled;

		private ISoundSource _soundEnable;
		private ISoundSource _soundDisable;
		protected bool Inversed;

		public abstract TriggerController GetController();
		public abstract void Refresh();

		public override Vector GetMapTextOffset()
		{
			return new Vector(0, -5);
		}

		public override string GetMapText()
		{
			return Options.GetIndexText();
		}

		public override UpdateOrder GetUpdateOrder()
		{
			return UpdateOrder.Triggers;
		}

		protected void CreateSounds()
		{
			_soundEnable = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundEnabled);
			_soundDisable = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundDisabled);
		}

		/// <summary>
		/// Both sounds come from CreateSounds, so this relies on that call having run during load.
		/// </summary>
		protected void RiseEvents(bool enabled)
		{
			if (enabled)
			{
				_soundEnable.Play();

				if (Options.TriggerEnabled != null)
				{
					Options.TriggerEnabled.Rise(Sender);
				}
			}
			else
			{
				_soundDisable.Play();

				if (Options.TriggerDisabled != null)
				{
					Options.TriggerDisabled.Rise(Sender);
				}
			}
		}

		protected virtual bool FocusOnlyOnEnable()
		{
			return false;
		}

		protected void FocusOnObject(ITriggerBehavior objectBehaviorToActivate, Action callback, Action<bool> callback1, bool updateCameraFocused = true)
		{
			// Focusing needs the last activation to have come from a tap, plus a camera mode that
			// allows it. FocusOnce stops focusing once CameraFocused has been set.
			if (WasTap && (Options.CameraMode == TriggerCameraMode.FocusAlways || (Options.CameraMode == TriggerCameraMode.FocusOnce && !CameraFocused)))
			{
				// Subclasses can override FocusOnlyOnEnable to skip focusing while the target is
				// being disabled. The base version always allows focusing.
				if (ObjectEnabled || !FocusOnlyOnEnable())
				{
					IPosition p = objectBehaviorToActivate as IPosition;
					ICameraTarget t = objectBehaviorToActivate as ICameraTarget;

					bool focusStarted = false;

					// A camera target is preferred over a plain position, and both helpers are
					// given 1500 and the two callbacks.
					if (t != null)
					{
						CameraHelper.FocusUntilObjectStop(SceneGraphBehavior.CameraController, t, () => SceneGraphBehavior.ActualPlayer, callback, 1500, callback1);
						focusStarted = true;
					}
					else if (p != null)
					{
						CameraHelper.FocusOnObject(SceneGraphBehavior.CameraController, new CameraTargetPosition(p.GetPosition()), () => SceneGraphBehavior.ActualPlayer, callback, 1500, callback1);
						focusStarted = true;
					}

					TerminatePlayerPath();

					if (updateCameraFocused)
					{
						CameraFocused = true;
					}

					// If the target is neither kind, the path is still terminated and
					// CameraFocused may still be set, but control falls through and runs the
					// callbacks directly.
					if (focusStarted)
					{
						return;
					}
				}
			}

			// On the no-focus path the target callback runs first, then the completion callback
			// with false, and only this path clears WasTap.
			if (callback != null)
			{
				callback();
			}

			if (callback1 != null)
			{
				callback1(false);
			}

			WasTap = false;
		}

		protected void InitInversed(ITriggerBehavior objectBehaviorToActivate)
		{
			if (objectBehaviorToActivate == null)
			{
				return;
			}

			// Inversed is true when the target and the trigger start in opposite states. For
			// example, a target that is enabled with Options.Enabled false gives Inversed true.
			Inversed = !(objectBehaviorToActivate.Enabled == Options.Enabled);
			ObjectEnabled = objectBehaviorToActivate.Enabled;
		}
	}
}
