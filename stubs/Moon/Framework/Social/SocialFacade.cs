// Stand-in for the Moon engine's social facade: the social network its factory serves.
using Moon.Framework.Social.Android;

namespace Moon.Framework.Social
{
	public static class SocialFacade
	{
		public static SocialFactoryVk Factory { get; private set; }

		public static void Init(SocialFactoryVk factory)
		{
			Factory = factory;
		}
	}
}
