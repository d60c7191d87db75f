// Stand-in for the Moon engine's editor handle of one item of an options list.
namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public interface IDynamicProperty
	{
		object Value { get; }
	}
}
