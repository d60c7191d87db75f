using System;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// Input of a button-like prefab: a touch lifted on its control calls UpActionHandler, which
    /// other behaviours set and then bind with RebindEvents.
    /// </summary>
    public class PrefabInputEventsBehavior : PrefabBehavior<PrefabInputEventsSharedOptions>, ILoadBehavior
    {
        public Action<object, MotionData> UpActionHandler { get; set; }

        public void Load(LoadArgs e)
        {
            RebindEvents();
        }

        /// <summary>
        /// Binds the current handler to the control; a handler set later takes effect only after
        /// this is called again.
        /// </summary>
        public void RebindEvents()
        {
            var control = Options.InternalOptions?.Control;
            if (control != null)
                control.UpHandler = UpActionHandler;
        }
    }
}
