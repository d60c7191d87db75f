// Stand-in for the Moon engine's options of a data package.
namespace Moon.Framework.Objects.Models
{
	public class PackageOptions
	{
		public BackendOptions Backend { get; set; }
	}
}
