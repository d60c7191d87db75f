using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo
{
	/// <summary>
	/// Internal options that hold the animated object, whose native data are the animator options.
	/// </summary>
	public interface IAnimatorOptions
	{
		VisualObject Animator { get; }
	}
}
