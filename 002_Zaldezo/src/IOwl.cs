using Moon.Framework.Mathematics;

namespace Zaldezo
{
	/// <summary>
	/// An owl shot by the owl gun.
	/// </summary>
	public interface IOwl
	{
		Vector GetPosition();

		/// <summary>
		/// Ends the owl's flight where it is.
		/// </summary>
		void Finish();
	}
}
