using System.Collections.Generic;

namespace Zaldezo
{
	/// <summary>
	/// Values shared by the players, the scene graph and the map.
	/// </summary>
	public static class Constants
	{
		public const int DefaultPlayerIndex = 0;

		public const int WolfPlayerIndex = 1;

		public const int MonkeyPlayerIndex = 2;

		/// <summary>
		/// Zaldezo, the wolf and the monkey.
		/// </summary>
		public const int PlayersCount = 3;

		public const int VelocityHistoryLimit = 5;

		/// <summary>
		/// How far (in scene units along the arcs) a tap may send a player.
		/// </summary>
		public const float GraphDfsLimit = 100000;

		/// <summary>
		/// Longest arc of a walk or ladder; longer segments are cut into arcs of at most this length.
		/// </summary>
		public const float GraphNodesDetail = 40;

		public const float GraphRailsNodesDetail = 40;

		public const float LaddersExpand = 10;

		public const string LadderName = "ladder";

		public const string LiftName = "lift";

		public const float IndicatorAnimationOffset = 30;

		public static readonly int[] EmptyMapFigures = new int[0];

		/// <summary>
		/// The wolf's reach, written from its options when it loads.
		/// </summary>
		public static float JumpDistance = 200;

		public static float UpJumpDistance = 100;

		public static readonly HashSet<string> AnimationEventJump = new HashSet<string> { "jump" };

		public static readonly HashSet<string> AnimationEventLand = new HashSet<string> { "land" };

		public static readonly HashSet<string> AnimationEventStep = new HashSet<string> { "step" };

		public static readonly HashSet<string> AnimationEventStepRun = new HashSet<string> { "step_run" };

		public static readonly HashSet<string> AnimationEventStepCreep = new HashSet<string> { "step_creep" };
	}
}
