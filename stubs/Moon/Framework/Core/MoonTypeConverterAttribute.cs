// Stand-in for the Moon engine's editor attribute naming how a property's value is converted.
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class MoonTypeConverterAttribute : Attribute
	{
		public MoonTypeConverterAttribute(string converter)
		{
			Converter = converter;
		}

		public string Converter { get; }
	}
}
