// Stand-in for the Moon engine's options list of strings.
using System;

namespace Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes
{
	public class StringsListImplementation : ListImplementation<string>
	{
		public StringsListImplementation()
		{
		}

		public StringsListImplementation(string name, Attribute attribute) : base(name, attribute)
		{
		}

		public string[] StringsListItems => ListItems;
	}
}
