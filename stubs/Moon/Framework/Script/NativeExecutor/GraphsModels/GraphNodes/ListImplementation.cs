// Stand-in for the Moon engine's options list: the items that scene data puts in it, in order.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public class ListImplementation<T> : IDynamicProperties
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

		public IDynamicProperty GetProperty(int index)
		{
			return new Property(_items[index]);
		}

		/// <summary>
		/// The loader adds each entry of the scene data.
		/// </summary>
		public void Add(T item)
		{
			_items.Add(item);
		}

		private class Property : IDynamicProperty
		{
			public Property(object value)
			{
				Value = value;
			}

			public object Value { get; }
		}
	}
}
