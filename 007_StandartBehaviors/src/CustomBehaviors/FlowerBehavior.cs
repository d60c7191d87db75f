using System;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.CustomBehaviors
{
    /// <summary>
    /// A flower swaying in the wind: its rotation swings about the rotation it was loaded with.
    /// </summary>
    public class FlowerBehavior : Behavior<VisualObject>, ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// Swing to each side, in radians, and the time of one full swing.
        /// </summary>
        private const float Amplitude = 0.1f;
        private const float Period = 2f;

        private float _rotation;
        private float _time;

        public void Load(LoadArgs e)
        {
            _rotation = Sender.Rotation;
            _time = 0;
        }

        public void Update(UpdateArgs e)
        {
            _time += e.Time;
            Sender.Rotation = _rotation + Amplitude * (float)Math.Sin(2 * Math.PI * _time / Period);
            Sender.RiseTransformChanged();
        }
    }
}
