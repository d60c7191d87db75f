using Moon.Framework.Objects.Models;

namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// Game state shared by the behaviours: the current level's counters, and the totals that
	/// are kept in the package's variables.
	/// </summary>
	public static class SharedData
	{
		private const string PiratesKilledVariable = "shared_pirates_killed";
		private const string TrapsDamagedVariable = "shared_traps_damaged";
		private const string FailsCounterVariable = "shared_fails_counter";

		public static int FailsCounter;
		public static float LevelCoinsCount;
		public static int LevelPiratesCount;
		public static int LevelPiratesKilled;
		public static int PiratesKilled;
		public static int TrapsDamaged;
		public static float LevelTime;

		/// <summary>
		/// Clears the level's counters and reads the totals from the package's variables.
		/// </summary>
		public static void Reset(DataPackage package)
		{
			LevelCoinsCount = 0;
			LevelPiratesCount = 0;
			LevelPiratesKilled = 0;
			LevelTime = 0;
			PiratesKilled = Read(package, PiratesKilledVariable);
			TrapsDamaged = Read(package, TrapsDamagedVariable);
			FailsCounter = Read(package, FailsCounterVariable);
		}

		/// <summary>
		/// Writes the totals to the package's variables and saves them.
		/// </summary>
		public static void Save(DataPackage package)
		{
			package.SetVariable(PiratesKilledVariable, PiratesKilled);
			package.SetVariable(TrapsDamagedVariable, TrapsDamaged);
			package.SetVariable(FailsCounterVariable, FailsCounter);
			package.SaveVariables();
		}

		private static int Read(DataPackage package, string name)
		{
			return package?.GetVariable(name) is int value ? value : 0;
		}
	}
}
