// Stand-in for the Moon engine's keyboard keys.
namespace Moon.Framework.Platform.Input
{
	public enum KeyboardKeys
	{
		A,
		D,
		E,
		F,
		N,
		S,
		D0,
		D1,
		D2
	}
}
