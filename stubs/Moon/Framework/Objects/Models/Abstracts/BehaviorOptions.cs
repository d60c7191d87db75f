// Stand-in for the Moon engine's base of a behaviour's options.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public class BehaviorOptions
	{
		/// <summary>
		/// The scene or object these options belong to.
		/// </summary>
		public object Sender { get; set; }
	}
}
