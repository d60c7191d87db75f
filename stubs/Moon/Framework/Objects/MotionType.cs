// Stand-in for the Moon engine's touch phases; DOWN, MOVE and UP, Pressed, Moved and Released,
// TouchDown, TouchMove and TouchUp, Begin and End are other names of the same phases, and Click of a tap.
namespace Moon.Framework.Objects
{
	public enum MotionType
	{
		Down,
		Move,
		Up,
		Touch,
		Drag,
		MultiMove,
		DOWN = Down,
		MOVE = Move,
		UP = Up,
		Pressed = Down,
		Moved = Move,
		Released = Up,
		Click = Touch,
		TouchDown = Down,
		TouchMove = Move,
		TouchUp = Up,
		Begin = Down,
		End = Up
	}
}
