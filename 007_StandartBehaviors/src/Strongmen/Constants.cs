using System.Collections.Generic;

namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// Fixed values of the game.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Health is 0 to 1; a hit or a heart changes it by one of the three lives.
		/// </summary>
		public const float StartHealth = 1f;

		public const float HealthIncrement = 1f / 3;

		public const int PowerUpsGuiSlots = 3;

		public const string DefeatGuiScriptName = "DefeatGui";

		public const string DefeatGuiScriptEndLevel = "EndLevelGui";

		public static readonly HashSet<string> PossibleRunAnimationNames = new HashSet<string> { "run", "walk", "Run", "Walk" };

		public static readonly HashSet<string> PossibleIdleAnimationNames = new HashSet<string> { "idle", "stay", "Idle", "Stay" };
	}
}
