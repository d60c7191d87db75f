// Stand-in for the Moon engine's prefab context: the prefab's object and its items.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IPrefabContext
	{
		Vector AbsolutePosition { get; }

		IEnumerable<object> PrefabItems { get; }
	}
}
