/*
 * Level selects which group of the leaderboard result VkMapProgressBehavior shows.
 */
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors
{
	[Moon.Framework.Core.GenerateBooster]
	public class VkMapProgressSharedOptions : BasicPrefabBehaviorOptions<VkMapProgressInternalOptions>
	{
		public string Level { get; set; }
	}
}
