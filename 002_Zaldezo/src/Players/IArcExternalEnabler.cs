namespace Zaldezo.Players
{
	/// <summary>
	/// What decides whether a player may take an arc (a door, for the wolf).
	/// </summary>
	public interface IArcExternalEnabler
	{
		bool IsEnabled(IZaldezoPlayerBehavior player);
	}
}
