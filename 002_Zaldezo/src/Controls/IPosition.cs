/*
 * Gives callers an object's position as a framework Vector, whatever the object's type.
 */
using Moon.Framework.Mathematics;

namespace Zaldezo.Controls
{
	public interface IPosition
	{
		Vector GetPosition();
	}
}
