// Stand-in for the Moon engine's editable entry of an options list.
namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public interface IDynamicProperty
	{
		object Value { get; }
	}
}
