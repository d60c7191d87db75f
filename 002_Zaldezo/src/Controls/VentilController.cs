/*
 * Holds the rotation state shared with VentilBehavior and the idle, rotate-left and rotate-right
 * animation states. VentilIdle turns an Angle of at least AngleStep into a 0.25 change of Value
 * and starts a rotate state. Each rotate state returns to idle with Angle cleared when its
 * animation ends. The rotate states also set WasRotate, which VentilBehavior.AfterMotion reads to
 * tell a turn from a tap.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
    public class VentilController : AnimationStateController<VentilBehavior>
    {
        public float Angle;
        public float AngleStep = MathF.M90DegreeInRadians;
        /// <summary>
        /// Upper limit of Value; VentilBehavior copies it from the target on Load.
        /// </summary>
        public float Max = 1;
        public float Value;
        /// <summary>
        /// Cleared on each press and read on release; true stops the release from counting as a
        /// tap.
        /// </summary>
        public bool WasRotate;

        public VentilController(VentilBehavior behavior, bool forceLazy = false)
            : base(behavior, forceLazy)
        {
        }
    }

    public class VentilState : AnimationState<VentilController>
    {
    }

    public class VentilIdle : VentilState
    {
        /// <summary>
        /// Angles below AngleStep in size do nothing. A positive one lowers Value by 0.25 and plays
        /// the left rotation while Value is above zero, and a negative one raises Value by 0.25 and
        /// plays the right rotation while it is below Max. At a limit the angle is dropped instead.
        /// </summary>
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            if (MathF.Abs(Controller.Angle) < Controller.AngleStep)
                return;

            if (Controller.Angle > 0)
            {
                if (Controller.Value > 1e-08f)
                {
                    Controller.Value -= 0.25f;
                    Controller.SetState<VentilRotateLeft>();
                }
                else
                {
                    Controller.Angle = 0;
                }
            }
            else
            {
                if (Controller.Value < Controller.Max - 1e-08f)
                {
                    Controller.Value += 0.25f;
                    Controller.SetState<VentilRotateRight>();
                }
                else
                {
                    Controller.Angle = 0;
                }
            }
        }
    }

    public class VentilRotateLeft : VentilState
    {
        public override void StateActivated()
        {
            // Marks the gesture as a turn and, when the player is attached, puts the player in the
            // matching rotate state.
            Controller.WasRotate = true;

            if (Controller.Behavior.IsPlayerHandled())
                Controller.Behavior.SceneGraphBehavior.Zaldezo.SetState<Players.ZaldezoVentilRotateLeft>();
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();

            // A finished animation clears the pending angle and returns the object to idle.
            if (!IsAnimationExecuting())
            {
                Controller.Angle = 0;
                Controller.SetState<VentilIdle>();
            }
        }
    }

    public class VentilRotateRight : VentilState
    {
        public override void StateActivated()
        {
            Controller.WasRotate = true;

            if (Controller.Behavior.IsPlayerHandled())
                Controller.Behavior.SceneGraphBehavior.Zaldezo.SetState<Players.ZaldezoVentilRotateRight>();
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();

            // As in the left rotation, a finished animation clears Angle and returns to idle.
            if (!IsAnimationExecuting())
            {
                Controller.Angle = 0;
                Controller.SetState<VentilIdle>();
            }
        }
    }
}
