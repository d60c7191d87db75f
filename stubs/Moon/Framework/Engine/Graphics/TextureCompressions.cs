// Stand-in for the Moon engine's texture compression formats.
namespace Moon.Framework.Engine.Graphics
{
	public enum TextureCompressions
	{
		Pvrtc
	}
}
