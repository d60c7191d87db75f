using System.Collections.Generic;

namespace Zaldezo
{
	/// <summary>
	/// The scene's members typed by the level's own behaviours: the hero sets himself in
	/// Preload, and so do the tutorial pointers and the enemies; the antagonist and Vasilisa in
	/// Load, which a cut scene calls too.
	/// </summary>
	public partial interface ISceneGraphBehavior
	{
		Players.ZaldezoBehavior Zaldezo { get; set; }

		Npc.AntagonistBehavior Antagonist { get; set; }

		Npc.VasilisaBehavior Vasilisa { get; set; }

		Misc.TutorialBehavior Tutorial { get; set; }

		Misc.TutorialBehavior GuiTutorial { get; set; }

		List<Enemies.EnemyPatrolBehavior> EnemyPatrol { get; }

		Controls.CameraFocusQueue CameraFocusQueue { get; }
	}
}
