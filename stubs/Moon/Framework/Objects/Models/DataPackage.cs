// Stand-in for the Moon engine's data package: what the engine has loaded for a game, its current
// scene and its variables (saved into a kept copy; nothing is written to disk).
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Objects.Models
{
	public class DataPackage
	{
		public bool PlayMode { get; set; }

		public PackageOptions Options { get; set; }

		public BasicScene CurrentScene { get; set; }

		/// <summary>
		/// The scripts shared by every scene of the package.
		/// </summary>
		public BasicScene SharedScriptsContainer { get; } = new BasicScene();

		public VariablesCollection Variables { get; } = new VariablesCollection();

		/// <summary>
		/// The variables as they were last saved.
		/// </summary>
		public Dictionary<string, object> SavedVariables { get; } = new Dictionary<string, object>();

		public object GetVariable(string name)
		{
			return Variables.Items.FirstOrDefault(v => v.Name == name)?.Value;
		}

		public void SetVariable(string name, object value)
		{
			var variable = Variables.Items.FirstOrDefault(v => v.Name == name);
			if (variable == null)
				Variables.Items.Add(new Variable { Name = name, Value = value });
			else
				variable.Value = value;
		}

		public void SaveVariables()
		{
			SavedVariables.Clear();
			foreach (var variable in Variables.Items)
				SavedVariables[variable.Name] = variable.Value;
		}

		public class VariablesCollection
		{
			public List<Variable> Items { get; } = new List<Variable>();
		}

		public class Variable
		{
			public string Name { get; set; }

			public object Value { get; set; }
		}
	}
}
