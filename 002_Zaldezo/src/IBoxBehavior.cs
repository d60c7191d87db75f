/*
 * A box's position and offset, as the scene's Boxes list holds them.
 */
using Moon.Framework.Mathematics;

namespace Zaldezo
{
	public interface IBoxBehavior
	{
		Vector BoxPosition { get; }

		Vector Offset { get; }
	}
}
