using Moon.Framework.Core;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class ConsoleSharedOptions : SwitchedObjectSharedOptions
	{
	}

	/// <summary>
	/// A console that a trigger switches on and off.
	/// </summary>
	public class ConsoleBehavior : SwitchedObjectBehavior<ConsoleSharedOptions>
	{
	}
}
