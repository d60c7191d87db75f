// Stand-in for the Moon engine's arguments of a behaviour's Load.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects
{
	public class LoadArgs
	{
		public VisualObject Sender { get; set; }

		public Engine.Content.ContentBundle Content { get; set; }
	}
}
