using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen
{
	public static class StandartHelper
	{
		/// <summary>
		/// The categories the game's ray casts test.
		/// </summary>
		public static class CollisionCategory
		{
			public const MoonCollisionGroup Platform = MoonCollisionGroup.Platform;

			public const MoonCollisionGroup Block = MoonCollisionGroup.C1;
		}
	}
}
