// Stand-in for the Moon engine's script executor's ways of handing parameters to a script.
namespace Moon.Framework.Script.NativeExecutor
{
	public enum ScriptParametersMode
	{
		None,
		Block,
		Dictionary,
		ProtocolWithLegacy
	}
}
