/*
 * Auto move state that carries the lift on from its current node to the next one. Activation
 * records the start node, plays the start and move sounds, and points the camera at the next node
 * when an active player stands aboard. Each update keeps the animation in LiftStateMove and
 * advances the path from the start node. On arrival it raises MovedToTargetPoint if a standing
 * player is aboard and switches to SmartLiftWaitNextMove. Leaving the state plays the finish sound
 * and stops the move sound.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script.NativeExecutor;
using System.Collections.Generic;

namespace Zaldezo.Controls
{
    public class SmartLiftMoveNext : SmartLiftState
    {
        private LiftNode _startNode;

        public override void StateActivated()
        {
            _startNode = Controller.Behavior.Path.FindCurentNode();
            Controller.Behavior.PlayStartSound();
            Controller.Behavior.PlayMoveSound();
            LiftNode nextNode = Controller.Behavior.Path.GetNextNode(_startNode);
            // The camera follows only for a standing, enabled player on the lift.
            if (Controller.Behavior.ActivePlayerStayOnLift())
            {
                Controller.Behavior.SceneGraphBehavior.CameraController.SetTarget(new CameraTargetPosition(Controller.Behavior.Path.GetNodePosition(nextNode)), null, true);
            }
        }

        public override void StateDeactivated()
        {
            base.StateDeactivated();
            Controller.Behavior.PlayFinishSound();
            Controller.Behavior.StopMoveSound();
        }

        public override void Update()
        {
            Controller.Behavior.LiftController.SetState<LiftStateMove>(0f);
            int index;
            // index receives the reached node's index, passed to scripts as "index".
            if (!Controller.Behavior.Path.MoveToNextNode(_startNode, out index))
            {
                if (Controller.Behavior.PlayerStayOnLift() && Controller.Behavior.Options.MovedToTargetPoint != null)
                {
                    Controller.Behavior.Options.MovedToTargetPoint.Rise(Controller.Behavior.Sender, new Dictionary<string, object>
                    {
                        {
                            "index",
                            index
                        }
                    }, ScriptParametersMode.ProtocolWithLegacy, false);
                }
                Controller.SetState<SmartLiftWaitNextMove>(0f);
            }
        }
    }
}
