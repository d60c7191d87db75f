/*
 * Each swim lasts a random 2–3 s. At its start the fish may flip its ScaleX. While the timer runs
 * out, the speed eases down from full velocity to 10%, and then the swim restarts.
 */
using Moon.Framework.Mathematics;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishSwim : FishState
    {
        private float _timer;
        private float _duration;
        private float _velocity;

        public override void StateActivated()
        {
            base.StateActivated();
            Restart();
        }

        public void Restart()
        {
            _duration = MathF.Random(2f, 3f);
            _timer = _duration;
            if (MathF.Random(0, 1) == 1)
            {
                // Movement direction is derived from ScaleX in Update, so this flip also reverses
                // the swim direction.
                Controller.Behavior.Sender.ScaleX = -Controller.Behavior.Sender.ScaleX;
            }
            _velocity = Controller.Behavior.Options.InternalOptions.Velocity;
        }

        public override void Update()
        {
            base.Update();
            var m = 1f;
            // A positive ScaleX moves the fish toward negative X.
            if (Controller.Behavior.Sender.ScaleX > 0f)
            {
                m = -1f;
            }
            // For example, with velocity 200, a 2 s duration and 1 s left, Lerp(20, 200, 0.5)
            // gives 110.
            var v = MathF.Lerp(_velocity * 0.1f, _velocity, _timer/_duration);
            Controller.Behavior.MoveX(v * m * Controller.Time);
            _timer -= Controller.Time;
            if (_timer <= 0f)
            {
                Restart();
            }
        }
    }
}
