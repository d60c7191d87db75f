// Stand-in for the Moon engine's named event of a GUI scene.
namespace Moon.Framework.Objects.Models.Events
{
	public class EventBusItem
	{
		public string Name { get; set; }

		public string ActionName
		{
			get => Name;
			set => Name = value;
		}

		public Event Event { get; set; }
	}
}
