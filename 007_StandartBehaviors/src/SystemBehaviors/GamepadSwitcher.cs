/*
 * Moves a focus selection across a list of visual objects using the gamepad stick or d-pad. Each
 * Update reads the platform gamepad and turns its input into a direction. It then picks the item
 * within 90 degrees of that direction that scores lowest on distance plus angle, and raises
 * FocusChanged for it. Navigation stays off until SetSelection gives a starting index. While the
 * command state returned by the last event is unfinished, input is ignored, which also keeps a
 * held direction from skipping items. SetItems replaces the list and keeps the index only while it
 * is still in range.
 */
using System.Collections.Generic;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Script;

namespace StandartBehaviors.SystemBehaviors
{
    public class GamepadSwitcher : Behavior<Dummy, GamepadSwitcherOptions>, ILoadBehavior, IUpdateBehavior
    {
        private readonly List<VisualObject> _items = new List<VisualObject>();
        /// <summary>
        /// A value of -1 means nothing is selected, and UpdateGamepad does nothing.
        /// </summary>
        private int _index = -1;
        /// <summary>
        /// Holds the state returned by the last FocusChanged raise; it is null when no event is
        /// set, so input is never blocked.
        /// </summary>
        private ScriptCommandState _awaiter;

        public void Load(LoadArgs e)
        {
            this._items.Clear();
            this._index = -1;
        }

        public Vector GetGamepadDirection(IGamepad gamepad)
        {
            // analog
            var dir = new Vector(
                gamepad.GetAxis(GamepadAxis.X),
                gamepad.GetAxis(GamepadAxis.Y));
            // A stick deflection above 0.5 wins; otherwise the d-pad is read, where opposite keys
            // cancel and a diagonal gives length about 1.41.
            if (dir.GetLength() > 0.5f) return dir;

            // buttons
            dir = Vector.Empty;
            if (gamepad.IsKeyPressed(GamepadKeys.Left)) dir -= Vector.AxisX;
            if (gamepad.IsKeyPressed(GamepadKeys.Right)) dir += Vector.AxisX;

            if (gamepad.IsKeyPressed(GamepadKeys.Up)) dir -= Vector.AxisY;
            if (gamepad.IsKeyPressed(GamepadKeys.Down)) dir += Vector.AxisY;

            return dir.GetLength() > 0.5f ? dir : Vector.Empty;
        }

        public void UpdateGamepad(IGamepad gamepad)
        {
            if (this._index < 0) return;

            if (this._awaiter != null && !this._awaiter.IsCompleted) return;

            var dir = this.GetGamepadDirection(gamepad);
            if ((dir.GetLengthXY() < 0.5f)) return;

            var prevIndex = this._index - 1;
            var nextIndex = this._index + 1;

            var variants = new List<int>();

            // UseOrder limits moves to the list neighbours of the current item; otherwise every
            // other item is a candidate.
            if (this.Options.UseOrder)
            {
                if (prevIndex >= 0) variants.Add(prevIndex);
                if (nextIndex < this._items.Count) variants.Add(nextIndex);
            }
            else
            {
                for (var i = 0; i < this._items.Count; i++)
                {
                    if (i == this._index) continue;
                    variants.Add(i);
                }
            }

            // получить кандидата
            var l = 1e10f;
            var index = -1;
            var obj = this._items[this._index];
            foreach (var m in variants)
            {
                var delta = this._items[m].AbsolutePosition - obj.AbsolutePosition;
                var length = delta.GetLengthXY();
                var angle = MathF.Abs(Vector.GetAngleXY(dir, delta));
                // Items more than 90 degrees off the direction are skipped. The angle in radians
                // is added to the distance as a small penalty: two items at distance 100, one dead
                // ahead and one 0.5 rad off, score 100 and 100.5.
                if (angle > MathF.PIOver2) continue;
                length += angle;

                if (length >= l) continue;
                index = m;
                l = length;
            }
            // If no candidate lies within range, the selection stays as it was.
            if (index >= 0)
            {
                this.SetSelection(index);
            }
        }

        public void Update(UpdateArgs e)
        {
            var gamepad = PlatformFacade.Gamepad;
            if (gamepad != null) this.UpdateGamepad(gamepad);
        }

        public void SetItems(List<object> items)
        {
            this._items.Clear();

            foreach (var v in items)
            {
                var vi = v as VisualObject;
                if (vi != null)
                this._items.Add(vi);
            }

            // An index past the new end resets to -1, while a lower index is kept even if it now
            // points at a different object.
            if (this._index >= this._items.Count) this._index = -1;
        }

        /// <summary>
        /// The index must lie within _items, because the event arguments read that item's Name.
        /// </summary>
        public void SetSelection(int index)
        {
            this._index = index;
            this._awaiter = this.Options.FocusChanged?.Rise(this.Sender, new Dictionary<string, object>
            {
                {"ItemIndex", this._index},
                {"ItemName", this._items[this._index].Name}
            });
        }
    }
}
