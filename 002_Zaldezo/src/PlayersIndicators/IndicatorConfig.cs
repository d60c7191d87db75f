namespace Zaldezo.PlayersIndicators
{
	/// <summary>
	/// Where an indicator stands from the point it marks: YOffset always, the remote offsets when
	/// the player was sent to an object rather than tapped there.
	/// </summary>
	public class IndicatorConfig
	{
		public float YOffset { get; set; }

		public float RemoteXOffset { get; set; }

		public float RemoteYOffset { get; set; }
	}
}
