/*
 * Contract for producing the ad activity delegate; DummyAdFactory implements it.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public interface IAdFactory
    {
        IGameActivityDelegate GetAdDelegate();
    }
}
