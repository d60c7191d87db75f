using Moon.Framework.Core;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class CasketSharedOptions : SwitchedObjectSharedOptions
	{
	}

	/// <summary>
	/// A casket that a trigger opens (on) and closes.
	/// </summary>
	public class CasketBehavior : SwitchedObjectBehavior<CasketSharedOptions>
	{
	}
}
