// Stand-in for the Moon engine's social app registration: client id and scope.
namespace Moon.Framework.Social.Android
{
	public class ServiceData
	{
		public string ClientId { get; set; }

		public string Scope { get; set; }
	}
}
