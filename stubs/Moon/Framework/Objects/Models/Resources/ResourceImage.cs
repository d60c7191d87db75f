// Stand-in for the Moon engine's image resource: its address and size; nothing is loaded.
namespace Moon.Framework.Objects.Models.Resources
{
	public class ResourceImage
	{
		public string Url { get; set; }

		public float SourceWidth { get; set; }

		public float SourceHeight { get; set; }
	}
}
