/*
 * Pairs a mission with how many of its steps are confirmed.
 */
namespace OneDay.Model
{
    public class MissionContainer
    {
        public MissionModel Mission { get; set; }
        public int StepsConfirmed { get; set; }
    }
}
