// Stand-in for the Moon engine's scene object base: its components (with named variables), its
// data model and its metadata.
using System.Linq;
using Moon.Framework.Objects.Models.Components;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public abstract class BasicSceneObject : BasicObject
	{
		protected BasicSceneObject()
		{
			Components = new ComponentsCollection(this);
		}

		public ComponentsCollection Components { get; }

		public object NativeDataModel { get; set; }

		public object MetaData { get; set; }

		public T FindComponent<T>(string name) where T : BasicComponent
		{
			return Components.OfType<T>().FirstOrDefault(c => c.Name == name);
		}

		/// <summary>
		/// The value of the object's variable <paramref name="name"/>, or null.
		/// </summary>
		public object GetVariable(string name)
		{
			return Components.OfType<EntityVariable>().FirstOrDefault(v => v.Name == name)?.Value;
		}

		/// <summary>
		/// Sets the object's variable <paramref name="name"/>, adding it if it is missing.
		/// </summary>
		public void SetVariable(string name, string value)
		{
			var variable = Components.OfType<EntityVariable>().FirstOrDefault(v => v.Name == name);
			if (variable == null)
				Components.Add(variable = new EntityVariable { Name = name });
			variable.Value = value;
		}

		public class ComponentsCollection : System.Collections.ObjectModel.Collection<BasicComponent>
		{
			private readonly BasicSceneObject _owner;

			public ComponentsCollection(BasicSceneObject owner)
			{
				_owner = owner;
			}

			protected override void InsertItem(int index, BasicComponent item)
			{
				item.Owner = _owner as VisualObject;
				base.InsertItem(index, item);
			}
		}
	}
}
