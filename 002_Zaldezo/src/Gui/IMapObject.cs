using Moon.Framework.Mathematics;

namespace Zaldezo.Gui
{
	/// <summary>
	/// A scene behaviour the mini-map draws.
	/// </summary>
	public interface IMapObject
	{
		Vector GetMapObjectPosition();

		float GetXMapScale();

		float GetMapAlpha();

		float GetMapRotation();

		int GetMapComponentIndex();

		string GetMapText();

		Vector GetMapTextOffset();

		int[] MapFigures();

		Vector[] MapFiguresOffset();
	}
}
