// Stand-in for the Moon engine's layer kinds, as the editor marks a layer's role.
namespace Moon.Framework.Objects.Models.Scenes
{
	public enum LayerType
	{
		Content,
		Platforms,
		Pipes,
		Walk,
		Rails,
		Figures
	}
}
