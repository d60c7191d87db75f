/*
 * Scene update object that flies a visual object toward a screen position and shrinks it. When the
 * set duration has passed it hides the object, stops the given animation, invokes the callback and
 * unregisters itself. Init must be called before the mover is added to the scene. The target is
 * turned into scene coordinates again every frame, so it follows camera moves.
 */
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scenes;
using System;

namespace StandartBehaviors.Strongmen.PowerUps
{
	public class ObjectScreenMover : BasicObject
	{
        public MoveToGuiConfiguration Configuration;

		private VisualObject _movedObject;


        public BasicAnimation MovedObjectAnimation;

		public Vector ScreenPosition;

		private float _duration;
		private float _actualTime;
		private float _z;

		private Vector _scaleFrom;

        private BasicScene _scene;

		private Action _callback;


		public void Init(BasicScene scene, VisualObject movedObject, MoveToGuiConfiguration configuration,  Vector screenPosition, float duration, Action callback)
		{
			_callback = callback;
			_scene = scene;
			Configuration = configuration;

			_movedObject = movedObject;
			// The screen y is negated before it is used as a viewport coordinate.
			screenPosition.y = -screenPosition.y;
            
            ScreenPosition = screenPosition;

			_duration = duration;
			_actualTime = 0;
			// The object flies at a fixed depth 10 below its starting z.
			_z = movedObject.AbsolutePosition.z - 10;

			_scaleFrom = movedObject.Transform.Scale;
		}


        /// <summary>
        /// Viewport depth of the scene origin, computed on first use and reused for every later
        /// conversion.
        /// </summary>
        private float? _portZ;

        public Vector TransformToSceneCoords(Vector value)
        {
            CameraPerspective camera = _scene.ApplyedCamera;

            if (!_portZ.HasValue)
            {
                _portZ = camera.SceneToViewPort(Vector.Empty).z;
            }

            value.z = _portZ.Value;

            // The x is shifted by half the gap between the camera's current Width and its
            // OriginWidth.
            value.x += (_scene.Camera.Width - _scene.Camera.OriginWidth) * 0.5f;

            return camera.ViewPortToScene(value);
        }
         

        public override void Update(float time)
		{
            var screenPositionFinal = TransformToSceneCoords(ScreenPosition);

            // Finishes once elapsed time is within 0.01 of the duration; the callback runs before
            // the object is hidden and unregistered.
            if (_actualTime > _duration - 0.01f)
			{
				_callback.Invoke();

				_movedObject.Visible = false;
                if (MovedObjectAnimation != null)
                {
                    MovedObjectAnimation.Stop();
                }


                _scene.RemoveUpdateObject(this);

                return;
			}

			var oldPosition = _movedObject.Transform.Position;

			// Remaining distance over remaining time, so the object lands on the target at the
			// end; e.g. 200 units with 0.25 left gives 800 per second.
			var velocity = (screenPositionFinal - oldPosition) / (_duration - _actualTime);

			velocity.z = 0;

			var passed = _actualTime / _duration;

            var post = Configuration.StartVelocity;

			if (passed > Configuration.StartPeriod)
			{
				if (passed < Configuration.LerpPeriod)
				{
                    post = Vector.Lerp(Configuration.StartVelocity, velocity, MathF.Saturate((passed - Configuration.StartPeriod) / (Configuration.LerpPeriod - Configuration.StartPeriod)));
				}
				else
				{
					post = velocity;
				}
			}


            // Scale goes linearly from the starting scale to starting scale times
            // Configuration.Scale.
            var scale = Vector.Lerp(_scaleFrom, _scaleFrom * Configuration.Scale, (_actualTime / _duration));

			oldPosition += post * time;


            _movedObject.Transform.Scale = scale;
            _movedObject.Transform.Position = new Vector(oldPosition.x, oldPosition.y, _z);
			_movedObject.RiseTransformChanged();

			_actualTime += time;
		}

		public override DataPackage Package => null;
	}
}
