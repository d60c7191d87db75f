// Stand-in for the Moon engine's collision categories (flags).
using System;

namespace Moon.Framework.Mathematics
{
	[Flags]
	public enum ObjectCategory
	{
		None = 0,
		Empty = 0,
		One = 1,
		Player = 1 << 1,
		Enemy = 1 << 2,
		Ground = 1 << 3,
		LeftRightObstacle = 1 << 4,
		Platform = 1 << 5,
		Layer4 = 1 << 6,
		Cannonball = 1 << 7,
		Category5 = 1 << 8,
		Obstacles = 1 << 9,
		PlayerWithCollider = 1 << 10,
		Monkey = 1 << 11,
		PlayerCollideBounds = 1 << 12,
		All = ~0
	}
}
