// Stand-in for the Moon engine's editor attribute giving a property's default value.
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All)]
	public class MoonDefaultValueAttribute : Attribute
	{
		public MoonDefaultValueAttribute(string value)
		{
			Value = value;
		}

		public string Value { get; }
	}
}
