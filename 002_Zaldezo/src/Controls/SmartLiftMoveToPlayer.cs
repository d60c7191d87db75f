/*
 * Auto state that moves the lift toward the node nearest the current player. It picks that node
 * again on every update and falls back to SmartLiftWaitIdle once MoveToNode reports no further
 * movement.
 */
namespace Zaldezo.Controls
{
    public class SmartLiftMoveToPlayer : SmartLiftState
    {
        public override void Update()
        {
            Controller.Behavior.LiftController.SetState<LiftStateMove>(0f);
            LiftNode liftNode = Controller.Behavior.Path.FindNearestNode(Controller.Behavior.SceneGraphBehavior.CurrentPlayerPosition);
            if (!Controller.Behavior.Path.MoveToNode(liftNode))
            {
                Controller.SetState<SmartLiftWaitIdle>(0f);
            }
        }
    }
}
