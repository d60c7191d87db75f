// Stand-in for the Moon engine's way of handing parameters to a script.
namespace Moon.Framework.Objects.Models.Events
{
	public enum ScriptParametersMode
	{
		None,
		Block
	}
}
