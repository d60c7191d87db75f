/*
 * Manual idle state: each update it keeps the lift animation idle and starts ManualLiftMoveNext as
 * soon as the behavior is enabled.
 */
using Moon.Framework.Objects;

namespace Zaldezo.Controls
{
    public class ManualLiftIdle : ManualLiftState
    {
        public override void Update()
        {
            Controller.Behavior.LiftController.SetIdleState();
            if (Controller.Behavior.Enabled)
            {
                Controller.SetState<ManualLiftMoveNext>(0f);
            }
        }
    }
}
