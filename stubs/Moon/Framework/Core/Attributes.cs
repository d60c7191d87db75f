// Stand-in for the Moon engine's metadata attributes: the editor and the script binder read them;
// here only the display name is read (by ScriptFacade).
using System;

namespace Moon.Framework.Core
{
	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class GenerateReflectionAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class GenerateBoosterAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class MoonDisplayNameAttribute : Attribute
	{
		public MoonDisplayNameAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class MoonDescriptionAttribute : Attribute
	{
		public MoonDescriptionAttribute(string description)
		{
			Description = description;
		}

		public string Description { get; }
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class MoonCategoryAttribute : Attribute
	{
		public MoonCategoryAttribute(string category)
		{
			Category = category;
		}

		public string Category { get; }
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class MoonBrowsableAttribute : Attribute
	{
		public MoonBrowsableAttribute(bool browsable = true)
		{
			Browsable = browsable;
		}

		public bool Browsable { get; }
	}

	public enum MoonGraphNodeType
	{
		ShowAction
	}

	[AttributeUsage(AttributeTargets.All, Inherited = true)]
	public class MoonGraphNodeAttribute : Attribute
	{
		public MoonGraphNodeAttribute(MoonGraphNodeType type)
		{
			Type = type;
		}

		public MoonGraphNodeType Type { get; }
	}
}
