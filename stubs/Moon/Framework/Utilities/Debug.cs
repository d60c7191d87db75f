// Stand-in for the Moon engine's debug helpers; 003 names the type and calls nothing in it.
namespace Moon.Framework.Utilities
{
	public static class Debug
	{
	}
}
