using Moon.Framework.Core;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class MagnetSharedOptions : SwitchedObjectSharedOptions
	{
	}

	/// <summary>
	/// A magnet that a trigger switches on and off.
	/// </summary>
	public class MagnetBehavior : SwitchedObjectBehavior<MagnetSharedOptions>
	{
	}
}
