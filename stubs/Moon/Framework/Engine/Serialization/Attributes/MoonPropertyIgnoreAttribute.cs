// Stand-in for the Moon engine's attribute keeping a property out of serialization.
using System;

namespace Moon.Framework.Engine.Serialization.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public class MoonPropertyIgnoreAttribute : Attribute
	{
	}
}
