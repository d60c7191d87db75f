// Stand-in for the Moon engine's game service facade: it hands on to the platform's game service.
using System.Threading.Tasks;
using Moon.Framework.Platform;

namespace Moon.Framework.GameServices
{
	public static class GameServiceFacade
	{
		public static Task UnlockAchievement(string id)
		{
			PlatformFacade.GameService.UnlockAchievement(id);
			return Task.CompletedTask;
		}

		public static void FastUnlockAchievement(string id)
		{
			PlatformFacade.GameService.UnlockAchievement(id);
		}

		public static Task SubmitScore(string board, int score)
		{
			PlatformFacade.GameService.SubmitScore(board, score);
			return Task.CompletedTask;
		}
	}
}
