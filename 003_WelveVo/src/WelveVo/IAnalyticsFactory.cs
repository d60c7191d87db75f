/*
 * Contract for producing the analytics activity delegate; DummyAnalyticsFactory implements it.
 */
using Moon.Framework.Platform;

namespace WelveVo
{
    public interface IAnalyticsFactory
    {
        IGameActivityDelegate GetAnalyticsDelegate();
    }
}
