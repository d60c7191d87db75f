namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// Options of a behaviour that a trigger switches on and off.
	/// </summary>
	public interface ITriggerBehaviorOptions
	{
		bool Enabled { get; set; }
	}
}
