// Stand-in for the Moon engine's editor attribute limiting an object reference to objects whose behaviour is of a type.
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class MoonBehaviorTypeFilterAttribute : Attribute
	{
		public MoonBehaviorTypeFilterAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}
}
