// Stand-in for the Moon engine's bundle of loaded content: nothing is loaded.
namespace Moon.Framework.Engine.Content
{
	public class ContentBundle
	{
	}
}
