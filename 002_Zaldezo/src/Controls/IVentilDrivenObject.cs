using Moon.Framework.Mathematics;

namespace Zaldezo.Controls
{
	/// <summary>
	/// What a valve drives (a lift): its value runs from 0 to VentilMax as the wheel turns.
	/// </summary>
	public interface IVentilDrivenObject
	{
		void InitVentil();

		float VentilValue { get; set; }

		float VentilMax { get; }

		/// <summary>
		/// Whether the value wraps round past VentilMax.
		/// </summary>
		bool Circled { get; }

		Vector[] GetFocusPositions();
	}
}
