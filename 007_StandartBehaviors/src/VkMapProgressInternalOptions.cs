/*
 * Holds the three slots that VkMapProgressBehavior fills by leaderboard position: 0 goes to left,
 * 1 to center and 2 to right. The attributes name the editor and converter used for each
 * VisualObject.
 */
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors
{
	[Moon.Framework.Core.GenerateBooster]
	public class VkMapProgressInternalOptions : PrefabInternalOptions
	{
		[Moon.Framework.Core.MoonTypeEditor("CustomVisualObject")]
		[Moon.Framework.Core.MoonTypeConverter("VisualObject")]
		public VisualObject LeftUser { get; set; }
		[Moon.Framework.Core.MoonTypeConverter("VisualObject")]
		[Moon.Framework.Core.MoonTypeEditor("CustomVisualObject")]
		public VisualObject CenterUser { get; set; }
		[Moon.Framework.Core.MoonTypeEditor("CustomVisualObject")]
		[Moon.Framework.Core.MoonTypeConverter("VisualObject")]
		public VisualObject RightUser { get; set; }
	}
}
