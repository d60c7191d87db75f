// Stand-in for the Moon engine's options that hold a list the editor can grow: its count and items.
namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public interface IDynamicProperties
	{
		int Count { get; }

		IDynamicProperty GetProperty(int index);
	}
}
