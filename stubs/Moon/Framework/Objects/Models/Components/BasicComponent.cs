// Stand-in for the Moon engine's object component: a named part of a scene object.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Components
{
	public abstract class BasicComponent
	{
		public string Name { get; set; }

		public VisualObject Owner { get; set; }
	}
}
