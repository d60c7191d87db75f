/*
 * Reveals rendered progress items one after another over a fixed time by making their vertex
 * colours opaque. Each Update calls Apply and then advances the time; once the time passes the
 * duration it is clamped, Apply runs so every item is shown, and the displayer removes itself from
 * the scene's update list.
 */
namespace StandartBehaviors.Strongmen.CameraBehaviors
{
    using System.Collections.Generic;
    using Moon.Framework.Core;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scenes;
    using Moon.Framework.Platform;

    public class ProgressDisplayer : BasicObject
    {
        /// <summary>
        /// Index where the previous Apply stopped, so items before it are not scanned again.
        /// </summary>
        private int _lastIndex;

        private float _time;

        private float _duration;

        private List<ProgressItem> _progressObjects = new List<ProgressItem>();

        private BasicScene _scene;

        public ProgressDisplayer(BasicScene scene, List<ProgressItem> progressObjects, float duration)
        {
            _scene = scene;
            _progressObjects = progressObjects;
            _duration = duration;
        }

        public void Apply()
        {
            var moonContext = Services.Locate<MoonContext>();
            for (var index = _lastIndex; index < _progressObjects.Count; index++)
            {
                // Item index spread evenly over the duration: with 5 items and duration 4, item 2
                // appears at time 2. A single item appears at time 0.
                float val = _progressObjects.Count > 1 ? ((float)index / (_progressObjects.Count - 1)) * _duration : 0f;
                _lastIndex = index;
                // Items fall due in index order, so the first one not yet due ends the loop.
                if (!(val <= _time))
                {
                    break;
                }

                for (var i = 0; i < _progressObjects[index].Item.RenderVertices.Length; i++)
                {
                    // Each vertex colour is rebuilt from its current value with alpha 255, and the
                    // item is queued for a geometry update so the change is drawn.
                    var color = new Color(_progressObjects[index].Item.RenderVertices[i].Color);
                    _progressObjects[index].Item.RenderVertices[i].Color = new Color(color, 255).Value;

                    moonContext.GraphicsManager.GeometryTree.QueueUpdate(_progressObjects[index].Item);
                }
            }
        }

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

        public override Moon.Framework.Objects.Models.DataPackage Package { get { return null; } }
    }
}
