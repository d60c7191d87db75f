using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// Options of an object that shows the number of the trigger driving it.
	/// </summary>
	public interface ITriggerIndexBehavior
	{
		void SetIndex(GameScene scene, string triggerName, int index);
	}
}
