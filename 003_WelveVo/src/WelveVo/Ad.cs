/*
 * Builds the ad lifecycle delegate via DummyAdFactory, yielding a no-op DummyActivityDelegate.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public static class Ad
    {
        public static IGameActivityDelegate GetDelegate()
        {
            IAdFactory adFactory = new DummyAdFactory();
            return adFactory.GetAdDelegate();
        }
    }
}
