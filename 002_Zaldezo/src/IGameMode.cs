namespace Zaldezo
{
	/// <summary>
	/// A mode in which the hero works a device (a valve, the owl gun) in place of walking.
	/// </summary>
	public interface IGameMode
	{
		int GetExitIndex();

		int GetActionIndex();

		void Exit();

		int Action();

		void Pause();

		void Resume();

		bool AllowExitWithMove();

		bool AllowTapTutorial { get; }
	}
}
