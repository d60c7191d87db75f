// Stand-in for the Moon engine's game service (achievements, leaderboards): no service is
// reached; what is unlocked and submitted is kept.
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public class GameService
	{
		public List<string> Achievements { get; } = new List<string>();

		public Dictionary<string, long> Scores { get; } = new Dictionary<string, long>();

		public void UnlockAchievement(string id)
		{
			if (!Achievements.Contains(id))
				Achievements.Add(id);
		}

		public void SubmitScore(string board, long score)
		{
			Scores[board] = score;
		}
	}
}
