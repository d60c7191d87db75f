/*
 * Builds the analytics lifecycle delegate via DummyAnalyticsFactory, which returns a new no-op
 * DummyActivityDelegate on each call.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public static class Analytics
    {
        public static IGameActivityDelegate GetDelegate()
        {
            IAnalyticsFactory analyticsFactory = new DummyAnalyticsFactory();
            return analyticsFactory.GetAnalyticsDelegate();
        }
    }
}
