/*
 * Moves a visual object in a straight line to a target at constant speed, keeping its depth, and
 * reports completion through a script command state. StatNew measures the XY distance, derives the
 * duration and registers the mover in the scene's update list. Each Update places the object by
 * the elapsed fraction; once the time reaches the duration, it snaps the object to the target,
 * unregisters itself and clears IsExecuting.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script;
using System.Linq;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    public class ObjectMover : BasicObject
    {
        public ScriptCommandState State = new ScriptCommandState();
        
        public VisualObject MoveObject;
        public Vector From;
        public Vector To;
        public float Duration;
        public float Time;

        public static ScriptCommandState StatNew(VisualObject moveObject, Vector target, float velocity)
        {
            var obj = new ObjectMover();
            Vector from = moveObject.AbsolutePosition;
            target.z = from.z;
            Vector to = target;
            obj.From = from;
            obj.To = to;
            // Example: a distance of 300 at velocity 150 gives a duration of 2 seconds.
            obj.Duration = (from - to).GetLengthXY() / velocity;
            obj.Time = 0;
            obj.MoveObject = moveObject;
            obj.State.IsExecuting = true;
            moveObject.Scene.AddUpdateObject(obj);
            return obj.State;
        }
        
        public override void Update(float time)
        {
            if (Time >= Duration)
            {
                MoveObject.AbsolutePosition = To;
                MoveObject.Scene.RemoveUpdateObject(this);
                State.IsExecuting = false;
            }
            else
            {
                var k = Time/Duration;
                MoveObject.AbsolutePosition = From*(1 - k) + To*k;
                MoveObject.RiseChanged();
                // Time advances after positioning, so the first frame is at From and the final
                // snap comes one frame after the time reaches Duration.
                Time += time;
            }
        }

        public override Moon.Framework.Objects.Models.DataPackage Package
        {
            get { return null; }
        }
    }
}
