namespace Zaldezo.Controls
{
	/// <summary>
	/// An object that shows the figures of the buttons that open it.
	/// </summary>
	public interface IFiguresTarget
	{
		void SetCodes(int[] codes);
	}
}
