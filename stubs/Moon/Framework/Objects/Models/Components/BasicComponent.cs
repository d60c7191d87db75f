// Stand-in for the Moon engine's object component: a named part of a scene object.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Components
{
	public abstract class BasicComponent : BasicObject
	{
		public VisualObject Owner { get; set; }

		/// <summary>
		/// A copy for a cloned object.
		/// </summary>
		public BasicComponent Clone()
		{
			var clone = (BasicComponent)MemberwiseClone();
			clone.Owner = null;
			return clone;
		}
	}
}
