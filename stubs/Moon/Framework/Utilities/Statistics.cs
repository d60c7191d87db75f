// Stand-in for the Moon engine's statistics: the stopwatch started with the process, and the path
// the player last took, with its samples.
using System.Collections.Generic;
using System.Diagnostics;
using Moon.Framework.Mathematics;
using Moon.PlatformSolutions;

namespace Moon.Framework.Utilities
{
	public class Statistics
	{
		public static Stopwatch StartStopwatch { get; } = new Stopwatch();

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
