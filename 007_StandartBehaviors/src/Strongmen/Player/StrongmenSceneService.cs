/*
 * Scene service that holds a player arcade behavior reference; its Load does nothing.
 */
using Moon.Framework.Objects.Models.Scenes;

namespace StandartBehaviors.Strongmen.Player
{
	public class StrongmenSceneService : ISceneService
	{
		public PlayerArcadeBehavior Player;

		public void Load(BasicScene scene)
		{
		}
	}
}
