// Stand-in for the Moon engine's touch phases; DOWN, MOVE and UP, and Pressed, Moved, Released and
// Click (a tap), are other names of the same values.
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
		Click = Touch
	}
}
