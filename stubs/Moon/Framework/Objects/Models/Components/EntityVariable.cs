// Stand-in for the Moon engine's named variable attached to an object.
namespace Moon.Framework.Objects.Models.Components
{
	public class EntityVariable : BasicComponent
	{
		public string Value { get; set; }
	}
}
