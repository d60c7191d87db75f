namespace Zaldezo
{
	/// <summary>
	/// Groups of scene behaviours, loaded and updated in this order. Lifts come before Ventils:
	/// a valve reads its lift's path when it loads.
	/// </summary>
	public enum UpdateOrder
	{
		DynamicObject,
		Player,
		Lifts,
		OvlGuns,
		Triggers,
		Ventils
	}
}
