/*
 * An options type with no settings, so PuzzleModule has nothing to configure.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace TorneVio.Puzzle
{
	[GenerateBooster]
	public class PuzzleModuleShared : BehaviorOptions { }
}
