// Stand-in for the Moon engine's ray-cast collision groups (flags).
using System;

namespace Moon.Framework.Physics.Portable
{
	[Flags]
	public enum MoonCollisionGroup
	{
		None = 0,
		C1 = 1,
		C5 = 1 << 4,
		C7 = 1 << 6,
		Platform = 1 << 10
	}
}
