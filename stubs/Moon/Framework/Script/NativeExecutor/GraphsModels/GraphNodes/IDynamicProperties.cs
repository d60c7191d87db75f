// Stand-in for the Moon engine's editable list of options: its entries, each an editable property.
namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public interface IDynamicProperties
	{
		int Count { get; }

		IDynamicProperty GetProperty(int index);
	}
}
