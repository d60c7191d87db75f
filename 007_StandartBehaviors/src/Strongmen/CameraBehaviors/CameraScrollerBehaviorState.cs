/*
 * Plain data holder for a saved camera position and selected level name, keyed by VariableName.
 */
using System;

namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    public class CameraScrollerBehaviorState
    {
        public static string VariableName = "camera_scroller_behavior_state";
        public Single CameraPositionX;
        public Single CameraPositionY;
        public String SelectedLevelObjectName;
    }
}
