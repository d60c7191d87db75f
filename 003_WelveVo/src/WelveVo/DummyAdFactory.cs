/*
 * IAdFactory implementation that returns a new no-op DummyActivityDelegate on every call.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public class DummyAdFactory : IAdFactory
    {
        public IGameActivityDelegate GetAdDelegate()
        {
            return new DummyActivityDelegate();
        }
    }
}
