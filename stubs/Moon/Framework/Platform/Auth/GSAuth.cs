// Stand-in for the Moon engine's game-service sign-in; the stand-in signs nobody in.
namespace Moon.Framework.Platform.Auth
{
	public class GSAuth
	{
		public static GSAuth Instance { get; set; }
	}
}
