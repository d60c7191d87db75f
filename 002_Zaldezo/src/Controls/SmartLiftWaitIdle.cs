/*
 * Auto idle state. Each update keeps the animation idle and calls UpdateInverse on the path for
 * the current node. An enabled lift with a standing player goes to SmartLiftStartWait. An enabled
 * lift without one heads toward the player's nearest node once MoveToNode reports movement. A
 * disabled lift stays here.
 */
using Moon.Framework.Objects;

namespace Zaldezo.Controls
{
    public class SmartLiftWaitIdle : SmartLiftState
    {
        public override void Update()
        {
            Controller.Behavior.LiftController.SetIdleState();
            LiftNode currentNode = Controller.Behavior.Path.FindCurentNode();
            Controller.Behavior.Path.UpdateInverse(currentNode);
            if (Controller.Behavior.PlayerStayOnLift())
            {
                if (Controller.Behavior.Enabled)
                {
                    Controller.SetState<SmartLiftStartWait>(0f);
                }
            }
            else if (Controller.Behavior.Enabled)
            {
                LiftNode nearestNode = Controller.Behavior.Path.FindNearestNode(Controller.Behavior.SceneGraphBehavior.CurrentPlayerPosition);
                if (Controller.Behavior.Path.MoveToNode(nearestNode))
                {
                    Controller.SetState<SmartLiftMoveToPlayer>(0f);
                }
            }
        }
    }
}
