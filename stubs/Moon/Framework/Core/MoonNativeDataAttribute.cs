// Stand-in for the Moon engine's attribute naming the native data model an object property carries.
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All)]
	public class MoonNativeDataAttribute : Attribute
	{
		public MoonNativeDataAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}
}
