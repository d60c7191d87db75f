// Stand-in for the Moon engine's touch phases; DOWN, MOVE and UP, TouchDown, TouchMove and
// TouchUp, Begin and End are other names of the same phases.
namespace Moon.Framework.Objects
{
	public enum MotionType
	{
		Down,
		Move,
		Up,
		Touch,
		DOWN = Down,
		MOVE = Move,
		UP = Up,
		TouchDown = Down,
		TouchMove = Move,
		TouchUp = Up,
		Begin = Down,
		End = Up
	}
}
