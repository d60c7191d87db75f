// Stand-in for the Moon engine's plug-in entry: the engine calls Register, then LoadPackage.
using Moon.Framework.Objects.Models;

namespace Moon.Framework.Objects
{
	public interface IBeahviorsRegistrator
	{
		void Register();

		void LoadPackage(DataPackage package);
	}
}
