using System;

namespace Zaldezo.Controls
{
	/// <summary>
	/// The figures a pressure button shows; the held buttons of a frame add up to a code.
	/// </summary>
	[Flags]
	public enum ButtonsSymbolCode
	{
		None = 0,
		Figure0 = 1,
		Figure1 = 2,
		Figure2 = 4,
		Figure3 = 8
	}
}
