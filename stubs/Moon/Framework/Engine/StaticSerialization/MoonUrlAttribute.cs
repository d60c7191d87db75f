// Stand-in for the Moon engine's attribute marking a property that holds a resource address.
using System;

namespace Moon.Framework.Engine.StaticSerialization
{
	[AttributeUsage(AttributeTargets.All)]
	public class MoonUrlAttribute : Attribute
	{
	}
}
