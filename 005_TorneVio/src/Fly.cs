namespace TorneVio
{
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Objects.Models.Scripting;

    /// <summary>
    /// A fly of the cutlet machine: it flies from where it appears to the bread of the carriage it
    /// attacks and gobbles the cutlet (StateGobble); a tap on it on the way kills it (StateKilled).
    /// </summary>
    public class Fly : Behavior<VisualObject, FlyShared>, IUpdateBehavior, IMotionBehavior
    {
        /// <summary>
        /// Seconds from where the fly appears to the bread.
        /// </summary>
        private float approachDuration = 1.0f;

        private float time = 0.0f;

        private float x0, y0;

        private FlyState state = null;

        /// <summary>
        /// The carriage whose sandwich the fly goes for; the fly sits under it.
        /// </summary>
        public Carriage TargetOfAttack { get; set; }

        /// <summary>
        /// Once the cutlet machine has finished, the fly does nothing.
        /// </summary>
        private bool MachineFinished => (this.Scene?.BehaviorInstance as CutletMachineScene)?.Finished == true;

        public FlyState State
        {
            get { return this.state; }
        }

        public void SetState(FlyState state)
        {
            this.state = state;

            if (state == null)
            {
                return;
            }

            state.Fly = this;
            state.CutletMachineScene = this.Scene.BehaviorInstance as CutletMachineScene;
            state.Start();
        }

        public void Update(UpdateArgs e)
        {
            if (this.MachineFinished)
            {
                return;
            }

            if (this.state != null)
            {
                this.state.Update(e);
                return;
            }

            var bread = this.Sender.Parent?.FindObjectByName("breadComplex");
            if (this.TargetOfAttack == null || bread == null)
            {
                return;
            }

            if (this.time == 0.0f)
            {
                this.x0 = this.Sender.AbsolutePosition.X;
                this.y0 = this.Sender.AbsolutePosition.Y;
            }

            this.time += e.Time;
            var a = this.time < this.approachDuration ? this.time / this.approachDuration : 1.0f;

            // The same point over the bread that StateGobble holds the fly at.
            var abs = bread.AbsolutePosition;
            this.Sender.AbsolutePosition = new Vector(Common.lerp(this.x0, abs.X + 20, a), Common.lerp(this.y0, abs.Y + 50, a));
            this.Sender.ImmediateRiseTransformChanged();

            if (a == 1.0f)
            {
                this.SetState(new StateGobble());
            }
        }

        public void Motion(MotionArgs e)
        {
            if (this.state != null || this.MachineFinished || e.MotionInfo.Type != MotionType.Pressed)
            {
                return;
            }

            if (this.Sender.GetBounds().ContainsXY(e.MotionInfo.PositionScene))
            {
                this.SetState(new StateKilled());
            }
        }
    }
}
