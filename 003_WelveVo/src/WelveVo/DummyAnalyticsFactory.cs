/*
 * IAnalyticsFactory implementation that returns a new no-op DummyActivityDelegate on every call.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public class DummyAnalyticsFactory : IAnalyticsFactory
    {
        public IGameActivityDelegate GetAnalyticsDelegate()
        {
            return new DummyActivityDelegate();
        }
    }
}
