namespace Zaldezo.Controls
{
	/// <summary>
	/// An object a lever drives that asks the lever to spring back after each pull.
	/// </summary>
	public interface ITriggerCallback
	{
		bool ResetTrigger { get; }
	}
}
