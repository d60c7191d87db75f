/*
 * Moves a visual object along a spline over a fixed time, from one fraction of the spline's length
 * to another. As an update object, each Update places the object with Apply and then advances its
 * time; once the time passes the duration it is clamped, the final position is applied and the
 * mover removes itself from the scene's update list.
 */
namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    using Moon.Framework.Mathematics;
    using Moon.Framework.Mathematics.Geometry;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Platform;

    public class HeroMover : BasicObject
    {
        private readonly float _from;

        private readonly float _to;

        private float _time;

        private readonly float _duration;

        private readonly VisualObject _move;

        private readonly SplineGeometry _splineGeometry;

        private readonly BasicScene _scene;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="HeroMover"/>.
        /// </summary>
        /// <param name="move">
        /// Двигаемый объект.
        /// </param>
        /// <param name="path">
        /// Сплайн.
        /// </param>
        /// <param name="from">
        /// С точки (0..1).
        /// </param>
        /// <param name="to">
        /// В точку (0..1).
        /// </param>
        /// <param name="duration">
        /// Время движения.
        /// </param>
        public HeroMover(VisualObject move, SplineGeometry path, float from, float to, float duration)
        {
            _scene = move.Scene;
            _splineGeometry = path;
            _from = from;
            _to = to;
            _duration = duration;
            _move = move;
        }

        /// <summary>
        /// Переместить.
        /// </summary>
        public void Apply()
        {
            // Linear interpolation of the length fraction: with from 0.2, to 0.6, duration 2 and
            // time 1, the point lies at 0.4 of the spline length.
            var distanceInSoftPoint = (_from + (_time * (_to - _from) / _duration)) * _splineGeometry.Length;
            var pointByDist = _splineGeometry.GetPointByDist(distanceInSoftPoint);
            // Only x and y follow the spline; the object's current z is kept.
            var z = _move.AbsolutePosition.z;
            pointByDist.z = z;

            _move.AbsolutePosition = pointByDist;
            _move.RiseChanged();
        }

        /// <inheritdoc />
        public override void Update(float time)
        {
            if (_time > _duration)
            {
                _time = _duration;
                Apply();
                _scene.RemoveUpdateObject(this);
            }

            Apply();
            _time += time;
        }

        /// <inheritdoc />
        public override Moon.Framework.Objects.Models.DataPackage Package
        {
            get { return null; }
        }
    }
}
