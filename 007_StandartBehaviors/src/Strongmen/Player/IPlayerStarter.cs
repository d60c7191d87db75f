using Moon.Framework.Mathematics;

namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// The player as the source of an attack.
	/// </summary>
	public interface IPlayerStarter
	{
		Vector AbsolutePosition { get; set; }

		Matrix GetFullTransform();

		Vector GetBonePosition(string boneName, int index);
	}
}
