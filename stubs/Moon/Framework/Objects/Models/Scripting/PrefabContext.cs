// Stand-in for the Moon engine's prefab context over a prefab object: its items are its children.
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scripting
{
	public class PrefabContext : IPrefabContext
	{
		private readonly VisualObject _prefab;

		public PrefabContext(VisualObject prefab)
		{
			_prefab = prefab;
		}

		public Vector AbsolutePosition => _prefab.AbsolutePosition;

		public IEnumerable<object> PrefabItems => _prefab.Childs.Cast<object>();
	}
}
