/*
 * One stop on a lift path, stored only as its distance along the path.
 */
namespace Zaldezo.Controls
{
    public class LiftNode
    {
        public float Distance;

        public LiftNode(float distance)
        {
            Distance = distance;
        }
    }
}
