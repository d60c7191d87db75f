namespace Zaldezo.Controls
{
	/// <summary>
	/// Whether the camera shows a trigger's object each time it changes, or the first time only.
	/// </summary>
	public enum TriggerCameraMode
	{
		FocusAlways,
		FocusOnce
	}
}
