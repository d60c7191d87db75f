using Moon.Framework.Mathematics;

namespace Zaldezo.Controls
{
	public interface IBoxBehavior
	{
		Vector BoxPosition { get; }

		Vector Offset { get; }
	}
}
