/*
 * Declares an empty options type for cut-scene behaviors and a plain score holder whose stars,
 * score and time all start at zero.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Scenes
{
	[GenerateBooster]
	public class CutSceneSharedOptions : BehaviorOptions
	{
	}

	public class SceneScore
	{
		public int Stars;
		public int Score;
		public float Time;

		public SceneScore()
		{
			Time = 0;
			Stars = 0;
			Score = 0;
		}
	}
}
