// Stand-in for the Moon engine's options list: the items that scene data puts in it, in order.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public class ListImplementation<T>
	{
		private readonly List<T> _items = new List<T>();

		public ListImplementation()
		{
		}

		public ListImplementation(string name, params Attribute[] attributes)
		{
			Name = name;
		}

		public string Name { get; }

		public T[] ListItems => _items.ToArray();

		public int Count => _items.Count;

		public void Add(T item)
		{
			_items.Add(item);
		}

		public IDynamicProperty GetProperty(int index)
		{
			return new Item { Value = _items[index] };
		}

		private class Item : IDynamicProperty
		{
			public T Value;
		}
	}
}
