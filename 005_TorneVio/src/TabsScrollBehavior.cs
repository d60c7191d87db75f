/*
 * Drags a tab group horizontally by touch and lets it coast after release. A press inside the
 * vertical hit band starts a drag. Each move sets the group's X from the finger's offset since the
 * press, scaled by Deceleration and clamped to MinX..MaxX. Release chooses between stopping and a
 * glide. timeFlag links Motion to Update: 1 times the drag, 2 runs the glide, 0 idles. lastX keeps
 * recent touch X values so release can tell a swipe from a still finger.
 */
using System;
using System.Linq;
using Moon.Framework;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Input;
using Moon.Framework.Platform.Rendering;
using Vector2 = Moon.Framework.Mathematics.Vector2;

namespace TorneVio
{
	public class TabsScrollBehavior : Behavior<GameScene, TabsScrollShared>, ILoadBehavior, IUpdateBehavior, IMotionBehavior
	{
		private VisualObject tabs;

		private GameScene gameScene;

		/// <summary>
		/// Примерно 20 последних X координат тача
		/// </summary>
		private float[] lastX = new float[20];

		/// <summary>
		/// Both values are captured at press. Each move positions the tabs from these, so the
		/// offset is always measured from the press point.
		/// </summary>
		private float touchX;

		private float tabsX;

		/// <summary>
		///     Фиксированное дельта-отклонение по тачу, позволяющяя определить сдвинулось ли фиксированно полотно табов(для инерциального скролла)
		/// </summary>
		private float deltaX = 5f;

		/// <summary>
		/// Set only by a press that passes both checks; Moved and Released do nothing while it is
		/// false.
		/// </summary>
		private bool scrollEnabled;

		private int timeFlag;

		/// <summary>
		/// scrollTime sums e.Time over the current drag; inertialSpeed is the glide's X change per
		/// unit of e.Time.
		/// </summary>
		private float scrollTime;
		private float inertialSpeed;

		public void Load(LoadArgs e)
		{
			this.gameScene = this.Scene as GameScene;
			this.tabs = this.gameScene.FindObjectByPath(Options.TabsGroupPath);
		}

		public void Motion(MotionArgs e)
		{
			if (e.MotionInfo.Type == MotionType.Pressed)
			{
				// The press counts only if its scene Y lies within HitareaBottom..HitareaTop,
				// bounds included.
				if (e.MotionInfo.PositionScene.y > this.Options.HitareaTop ||
					e.MotionInfo.PositionScene.y < this.Options.HitareaBottom)
				{
					return;
				}

				// A group narrower than the viewport has nothing to scroll. If gameScene is null,
				// comparing with the null float? gives false and the press goes on.
				if (this.Options.TabsGroupWidth < this.gameScene?.ViewPortWidth)
				{
					return;
				}

				this.touchX = e.MotionInfo.PositionScene.x;
				this.tabsX = this.tabs.PositionX;
				this.scrollEnabled = true;

				this.scrollTime = 0f;
				this.timeFlag = 1;
			}
			else if (e.MotionInfo.Type == MotionType.Moved)
			{
				if (!this.scrollEnabled)
				{
					return;
				}

				float x = e.MotionInfo.PositionScene.x;
				// Writes the new X into the last slot, then rotates left by one. Example with
				// three slots [a,b,c] and new x: [a,b,x] becomes [b,x,a].
				this.lastX[this.lastX.Length - 1] = x;
				this.lastX = this.lastX.Skip(1).Concat(this.lastX.Take(1)).ToArray();

				// Example: press at x=100 with tabs at 0, then move to x=60 with Deceleration 0.5.
				// PositionX becomes 0 + (60-100)*0.5 = -20, then it is clamped.
				this.tabs.PositionX = this.tabsX + (x - this.touchX) * this.Options.Deceleration;
				if (this.tabs.PositionX < this.Options.MinX)
				{
					this.tabs.PositionX = this.Options.MinX;
				}
				else if (this.tabs.PositionX > this.Options.MaxX)
				{
					this.tabs.PositionX = this.Options.MaxX;
				}

				this.tabs.ImmediateRiseTransformChanged();
			}
			else if (e.MotionInfo.Type == MotionType.Released)
			{
				if (!this.scrollEnabled)
				{
					return;
				}

				this.scrollEnabled = false;
				// A glide starts only if CheckTouchMoving reports spread and at least one Update
				// ran during the drag. That also keeps the division below from dividing by zero.
				if (this.CheckTouchMoving() && this.scrollTime > 0f)
				{
					// Average velocity over the drag, taken from the clamped position. Example:
					// tabs moved from 0 to -120 over 0.4 gives -300.
					this.inertialSpeed = (this.tabs.PositionX - this.tabsX) / this.scrollTime;
					this.timeFlag = 2;
				}
				else
				{
					this.inertialSpeed = 0f;
					this.timeFlag = 0;
				}
			}
		}

		public void Update(UpdateArgs e)
		{
			if (this.timeFlag == 1)
			{
				// Timing runs only while a drag is active, for the velocity computed on release.
				this.scrollTime += e.Time;
			}
			else if (this.timeFlag == 2)
			{
				this.tabs.PositionX += this.inertialSpeed * e.Time;
				// The 0.95 factor applies once per frame, so decay depends on frame count, not
				// time: after 20 frames about 36% remains. Only MinX or MaxX ends the glide;
				// otherwise timeFlag stays 2 until the next press.
				this.inertialSpeed *= 0.95f;

				if (this.tabs.PositionX < this.Options.MinX)
				{
					this.tabs.PositionX = this.Options.MinX;
					this.timeFlag = 0;
				}
				else if (this.tabs.PositionX > this.Options.MaxX)
				{
					this.tabs.PositionX = this.Options.MaxX;
					this.timeFlag = 0;
				}

				this.tabs.ImmediateRiseTransformChanged();
			}
		}

		/// <summary>
		/// Определяет двигается ли полотно с набором гуй размещённых над ним после программных табов.
		/// Для этого проверяем что-бы предыдущие координаты были сравнимы с последней
		/// </summary> 
		private bool CheckTouchMoving()
		{
			// Compares the last slot with slots 0 through Length-3 (0..17 for 20 slots), skipping
			// slot Length-2. It returns true at the first difference above deltaX, which is 5.
			float lastXTouch = this.lastX[this.lastX.Length - 1];
			for (int i = 0; i < this.lastX.Length - 2; i++)
			{
				if (Math.Abs(lastXTouch - this.lastX[i]) > this.deltaX)
				{
					return true;
				}
			}

			return false;
		}
	}
}
