// Stand-in for the PCLStorage library's resource ids, which the app's Resource.UpdateIdValues fills in at start-up.
namespace PCLStorage
{
	public partial class Resource
	{
		public class String
		{
			public static int ApplicationName;
			public static int Hello;
		}
	}
}
