// Stand-in for the Moon engine's game editions.
namespace Moon.Framework.Utilities
{
	public enum Edition
	{
		Social,
		TemplateFreemium,
		Android
	}
}
