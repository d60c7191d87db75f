// Stand-in for the Moon engine's editor attribute naming a property's editor.
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class MoonTypeEditorAttribute : Attribute
	{
		public MoonTypeEditorAttribute(string editor)
		{
			Editor = editor;
		}

		public string Editor { get; }
	}
}
