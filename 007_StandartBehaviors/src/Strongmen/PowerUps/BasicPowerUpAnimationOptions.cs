/*
 * Editor data model naming the idle, activated and deactivated animations that the power-up
 * behavior looks up on its animation container object.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
	[GenerateBooster]
	public class BasicPowerUpAnimationOptions : BasicNativeDataModel
	{
		/// <summary>
		/// The three names are compared with the Name of each BasicAnimation component; if a name
		/// matches nothing, that animation stays null.
		/// </summary>
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameIdle{ get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameActivated { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameDeactivated { get; set; }

	}
}
