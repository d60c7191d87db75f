// Stand-in for the Moon engine's scene object: name, parent and children, components, transform,
// absolute position, behaviour, physics body and tween animations.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Components.Transformations;
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class VisualObject : BasicObject, INamed
	{
		private BasicScene _scene;
		private object _behaviorInstance;

		public VisualObject()
		{
			Childs = new ChildsCollection(this);
			Components = new ComponentsCollection(this);
		}

		public VisualObject Parent { get; private set; }

		public ChildsCollection Childs { get; }

		public ComponentsCollection Components { get; }

		public Transformation Transform { get; } = new Transformation();

		public BasicScene Scene
		{
			get => _scene ?? Parent?.Scene;
			set => _scene = value;
		}

		public BasicScene ActualScene => Scene;

		public override DataPackage Package => Scene?.Package;

		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public float ColorA { get; set; } = 1;
		public Color Color { get; set; } = Color.White;
		public float Width { get; set; }
		public float Height { get; set; }

		public object NativeDataModel { get; set; }
		public object MetaData { get; set; }
		public object BehaviorOptions { get; set; }

		/// <summary>
		/// The behaviour that drives this object; setting it binds the behaviour to this sender.
		/// </summary>
		public object BehaviorInstance
		{
			get => _behaviorInstance;
			set
			{
				_behaviorInstance = value;
				if (value is Scripting.BasicBehavior behavior)
					behavior.SenderObject = this;
			}
		}

		public List<string> Tags { get; } = new List<string>();

		public float PositionX
		{
			get => Transform.Position.x;
			set => Transform.Position.x = value;
		}

		public float PositionY
		{
			get => Transform.Position.y;
			set => Transform.Position.y = value;
		}

		public float PositionZ
		{
			get => Transform.Position.z;
			set => Transform.Position.z = value;
		}

		public float ScaleX
		{
			get => Transform.Scale.x;
			set => Transform.Scale.x = value;
		}

		public float ScaleY
		{
			get => Transform.Scale.y;
			set => Transform.Scale.y = value;
		}

		public float ScaleZ
		{
			get => Transform.Scale.z;
			set => Transform.Scale.z = value;
		}

		public float Rotation
		{
			get => Transform.Rotation;
			set => Transform.Rotation = value;
		}

		public Matrix GetFullTransform(bool withCamera = false)
		{
			var local = Transform.GetMatrix();
			return Parent == null ? local : local * Parent.GetFullTransform();
		}

		public Vector AbsolutePosition
		{
			get => GetFullTransform().Transform(Vector.Empty);
			set => Transform.Position = Parent == null ? value : Parent.GetFullTransform().Inverse().Transform(value);
		}

		public T FindComponent<T>(string name) where T : class
		{
			return Components.OfType<T>().FirstOrDefault(c => (c as Components.BasicComponent)?.Name == name);
		}

		public VisualObject FindObjectByName(string name)
		{
			foreach (var child in Childs)
			{
				if (child.Name == name)
					return child;
				var found = child.FindObjectByName(name);
				if (found != null)
					return found;
			}
			return null;
		}

		public T GetParent<T>() where T : VisualObject
		{
			for (var p = Parent; p != null; p = p.Parent)
			{
				if (p is T found)
					return found;
			}
			return null;
		}

		public Layer GetLayer()
		{
			return this as Layer ?? GetParent<Layer>();
		}

		public void AddTags(string tag)
		{
			if (!Tags.Contains(tag))
				Tags.Add(tag);
		}

		public void Remove()
		{
			Parent?.Childs.Remove(this);
		}

		public void RiseChanged()
		{
		}

		public void RiseTransformChanged()
		{
		}

		public void ImmediateRiseTransformChanged()
		{
		}

		public class ChildsCollection : Collection<VisualObject>
		{
			private readonly VisualObject _owner;

			public ChildsCollection(VisualObject owner)
			{
				_owner = owner;
			}

			protected override void InsertItem(int index, VisualObject item)
			{
				item.Parent?.Childs.Remove(item);
				item.Parent = _owner;
				base.InsertItem(index, item);
			}

			protected override void RemoveItem(int index)
			{
				this[index].Parent = null;
				base.RemoveItem(index);
			}
		}

		public class ComponentsCollection : Collection<Components.BasicComponent>
		{
			private readonly VisualObject _owner;

			public ComponentsCollection(VisualObject owner)
			{
				_owner = owner;
			}

			protected override void InsertItem(int index, Components.BasicComponent item)
			{
				item.Owner = _owner;
				base.InsertItem(index, item);
			}
		}
	}
}
