// Stand-in for the Moon engine's editor statistics: the path the player last took, with samples.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.PlatformSolutions;

namespace Moon.Framework.Utilities
{
	public class Statistics
	{
		public static Statistics Instance { get; } = new Statistics();

		public PlayerStatistics Player { get; } = new PlayerStatistics();

		public class PlayerStatistics
		{
			public List<Vector> LastPath { get; } = new List<Vector>();

			public List<PlayerPositionData> PositionData { get; } = new List<PlayerPositionData>();

			public void AddPositionData(Vector position, Vector velocity, float length, float time)
			{
				PositionData.Add(new PlayerPositionData { Position = position, Velocity = velocity, Time = time });
			}
		}
	}
}
