// Stand-in for the Moon engine's VK social factory on Android; it signs nobody in.
namespace Moon.Framework.Social.Android
{
	public class SocialFactoryVk
	{
		public SocialFactoryVk(global::Android.App.Activity activity, ServiceData data)
		{
			Data = data;
		}

		public ServiceData Data { get; }
	}
}
