// Stand-in for the Moon engine's script-executor interfaces: the engine hands its package and
// script facade to each executor that implements them.
namespace Moon.Framework.Objects.Models.ScriptFunctions
{
	public interface IDataPackageReference
	{
		DataPackage DataPackage { get; set; }
	}

	public interface IScriptFacadeReference
	{
		ScriptFacade ScriptFacade { get; set; }
	}
}
