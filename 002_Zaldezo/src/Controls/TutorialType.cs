/*
 * The kind of hint TutorialBehavior.Show records with a requested pointer position.
 */
namespace Zaldezo.Controls
{
	public enum TutorialType
	{
		Tap,
		OwlGun,
		Ventil
	}
}
