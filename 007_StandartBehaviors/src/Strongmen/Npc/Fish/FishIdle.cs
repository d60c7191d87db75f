/*
 * Pause state that counts down 0.5 s of controller time and then hands over to swimming.
 */
using Moon.Framework.Core;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishIdle : FishState
    {
        private float _timer;

        public override void StateActivated()
        {
            base.StateActivated();
            _timer = 0.5f;
        }

        public override void Update()
        {
            base.Update();
            // The timer is reset to 0.5 on every activation, so each pause lasts the same time.
            _timer -= Controller.Time;
            if (_timer <= 0f)
            {
                Controller.SetState<FishSwim>(0f);
            }
        }
    }
}
