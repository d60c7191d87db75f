// Stand-in for the Moon engine's visual object: parent and children, transform and absolute
// position, behaviour, physics body and fixtures, tween animations and queued changes.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Components.Transformations;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class VisualObject : Item, INamed, IBasicSceneObject
	{
		private BasicScene _scene;
		private object _behaviorInstance;
		private object _behaviorOptions;
		private TranslateAnimation _translateAnimation;
		private ScaleAnimation _scaleAnimation;
		private AlphaAnimation _alphaAnimation;
		private ColorAnimation _colorAnimation;
		private RotateAnimation _rotateAnimation;

		public VisualObject()
		{
			Childs = new ChildsCollection(this);
		}

		public VisualObject Parent { get; private set; }

		public ChildsCollection Childs { get; }

		public Transformation Transform { get; } = new Transformation();

		public BasicScene Scene
		{
			get => _scene ?? Parent?.Scene;
			internal set => _scene = value;
		}

		public BasicScene ActualScene => Scene;

		public override DataPackage Package => Scene?.Package;

		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public float ColorA { get; set; } = 1;
		public Color Color { get; set; } = Color.White;
		public float Width { get; set; }
		public float Height { get; set; }

		public bool UserInteractions { get; set; }
		/// <summary>
		/// The options of the behaviour that drives this object; options set here know their sender.
		/// </summary>
		public object BehaviorOptions
		{
			get => _behaviorOptions;
			set
			{
				_behaviorOptions = value;
				if (value is BehaviorOptions options)
					options.Sender = this;
			}
		}

		public TranslateAnimation TranslateAnimation => _translateAnimation ?? (_translateAnimation = new TranslateAnimation { Owner = this });
		public ScaleAnimation ScaleAnimation => _scaleAnimation ?? (_scaleAnimation = new ScaleAnimation { Owner = this });
		public AlphaAnimation AlphaAnimation => _alphaAnimation ?? (_alphaAnimation = new AlphaAnimation { Owner = this });
		public ColorAnimation ColorAnimation => _colorAnimation ?? (_colorAnimation = new ColorAnimation { Owner = this });
		public RotateAnimation RotateAnimation => _rotateAnimation ?? (_rotateAnimation = new RotateAnimation { Owner = this });

		/// <summary>
		/// The stencil mask the object is drawn through (0: none).
		/// </summary>
		public int StencilMask { get; set; }

		/// <summary>
		/// Fades to <paramref name="alpha"/> over <paramref name="time"/> seconds.
		/// </summary>
		public Script.ScriptCommandState SetOpacity(float alpha, float time)
		{
			AlphaAnimation.SetAlpha(alpha, time);
			return AlphaAnimation.StartAsync();
		}

		/// <summary>
		/// Scales to <paramref name="x"/>, <paramref name="y"/> over <paramref name="time"/> seconds.
		/// </summary>
		public Script.ScriptCommandState SetScale2D(float x, float y, float time)
		{
			ScaleAnimation.SetScale(new Vector(x, y, ScaleZ), time);
			return ScaleAnimation.StartAsync();
		}

		/// <summary>
		/// Takes the colour's red, green and blue and keeps its own alpha.
		/// </summary>
		public void SetColorRgb(Color color)
		{
			Color = new Color(color, Color.A);
		}

		/// <summary>
		/// Calls <paramref name="action"/> on the object and on every object under it.
		/// </summary>
		public void ForeachVisualObject(System.Action<VisualObject> action)
		{
			action(this);
			foreach (var child in Childs.ToArray())
				child.ForeachVisualObject(action);
		}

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

		/// <summary>
		/// The object's transform in the scene (its own, then its parents'); the flag is taken and
		/// not used here.
		/// </summary>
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

		/// <summary>
		/// The ancestors of type T with <paramref name="tag"/> that pass <paramref name="filter"/>,
		/// nearest first; a filtered-out ancestor ends the walk unless <paramref name="throughFiltered"/>.
		/// Only the nearest one is given unless <paramref name="all"/>.
		/// </summary>
		public IEnumerable<T> GetFilteredAncestors<T>(System.Func<Item, bool> filter, Tag tag, bool all, bool throughFiltered) where T : VisualObject
		{
			var result = new List<T>();
			for (var p = Parent; p != null; p = p.Parent)
			{
				if (!filter(p))
				{
					if (!throughFiltered)
						break;
					continue;
				}
				if (p is T found && p.Tag == tag)
				{
					result.Add(found);
					if (!all)
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Bounds of the object's rectangle (Width by Height about its absolute position).
		/// </summary>
		public Bounds GetBounds()
		{
			var position = AbsolutePosition;
			return new Bounds(position.x - Width / 2, position.y - Height / 2, Width, Height);
		}

		/// <summary>
		/// A copy of the object (components, children and a new behaviour of its kind too), added beside it.
		/// </summary>
		public VisualObject AddClone()
		{
			var clone = CloneTree();
			Parent?.Childs.Add(clone);
			return clone;
		}

		private VisualObject CloneTree()
		{
			var clone = (VisualObject)System.Activator.CreateInstance(GetType());
			clone.Name = Name;
			clone.Tag = Tag;
			clone.Transform.Position = Transform.Position;
			clone.Transform.Scale = Transform.Scale;
			clone.Transform.Rotation = Transform.Rotation;
			clone.Visible = Visible;
			clone.Enabled = Enabled;
			clone.ColorA = ColorA;
			clone.Color = Color;
			clone.Width = Width;
			clone.Height = Height;
			clone.NativeDataModel = NativeDataModel;
			clone.MetaData = MetaData;
			clone.BehaviorOptions = BehaviorOptions;
			if (BehaviorInstance != null)
				clone.BehaviorInstance = System.Activator.CreateInstance(BehaviorInstance.GetType());
			foreach (var component in Components)
				clone.Components.Add(component.Clone());
			foreach (var child in Childs)
				clone.Childs.Add(child.CloneTree());
			return clone;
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

		/// <summary>
		/// Moves the object under <paramref name="parent"/>, keeping its own transform.
		/// </summary>
		public void SetParent(VisualObject parent)
		{
			parent.Childs.Add(this);
		}

		/// <summary>
		/// Bounds of the object's rectangle and those of everything under it.
		/// </summary>
		public Bounds GetFullBounds()
		{
			var bounds = GetBounds();
			foreach (var child in Childs)
			{
				var inner = child.GetFullBounds();
				bounds.Test(inner.Min);
				bounds.Test(inner.Max);
			}
			return bounds;
		}

		public void Remove()
		{
			Parent?.Childs.Remove(this);
		}

		public MoonBody PhisicalBody { get; private set; }

		private bool _dynamicBody;

		public bool DynamicBody
		{
			get => _dynamicBody;
			set
			{
				_dynamicBody = value;
				if (PhisicalBody != null)
					PhisicalBody.Dynamic = value;
			}
		}

		public bool FixedRotation { get; set; }

		public bool IgnorePhysixUpdate { get; private set; }

		public void SetIgnorePhysixUpdate(bool ignore)
		{
			IgnorePhysixUpdate = ignore;
		}

		/// <summary>
		/// Puts the object's body, with the fixtures added so far, into the scene's world.
		/// </summary>
		public void CreateCollider()
		{
			Body().Dynamic = DynamicBody;
			Scene?.GetWorld().AddBody(PhisicalBody);
		}

		private MoonBody Body()
		{
			if (PhisicalBody == null)
			{
				PhisicalBody = new MoonBody(this) { Dynamic = DynamicBody };
				Scene?.GetWorld().AddBody(PhisicalBody);
			}
			return PhisicalBody;
		}

		private Fixture AddFixture(MoonFixture fixture)
		{
			var component = new Fixture { Name = fixture.Name, PhysicsFixture = fixture };
			fixture.UserData = component;
			Body().Fixtures.Add(fixture);
			Components.Add(component);
			return component;
		}

		public Fixture AddCircleFixture(string name, Vector position, float radius, ObjectCategory category, ObjectCategory mask = ObjectCategory.All)
		{
			return AddFixture(new MoonFixture(this, name, category, mask) { Offset = position, Radius = radius, CollisionGroup = MoonCollisionGroup.C1 });
		}

		public Fixture AddRombFixture(string name, Vector position, float size, ObjectCategory category)
		{
			var vertices = new List<Vector> { new Vector(0, size), new Vector(size, 0), new Vector(0, -size), new Vector(-size, 0) };
			return AddFixture(new MoonFixture(this, name, category, ObjectCategory.All) { Offset = position, Vertices = vertices, CollisionGroup = MoonCollisionGroup.C1 });
		}

		public Fixture AddPolygonFixture(string name, IEnumerable<Vector> vertices, ObjectCategory category, ObjectCategory mask, bool closed)
		{
			return AddFixture(new MoonFixture(this, name, category, mask) { Vertices = vertices.ToList(), CollisionGroup = MoonCollisionGroup.C1 });
		}

		private Sensor AddSensor(MoonFixture fixture)
		{
			Body().Fixtures.Add(fixture);
			var sensor = new Sensor(Scene?.GetWorld(), fixture);
			Components.Add(sensor);
			return sensor;
		}

		public Sensor AddCircleSensor(string name, Vector position, float radius, ObjectCategory category, ObjectCategory mask)
		{
			return AddSensor(new MoonFixture(this, name, category, mask) { Offset = position, Radius = radius });
		}

		/// <summary>
		/// A circle sensor that the player's fixture makes active.
		/// </summary>
		public Sensor AddCircleSensorPlayer(string name, Vector position, float radius)
		{
			return AddCircleSensor(name, position, radius, ObjectCategory.Enemy, ObjectCategory.Player);
		}

		public Sensor AddRectSensor(string name, Vector position, float width, float height, ObjectCategory category)
		{
			var vertices = new List<Vector> { new Vector(-width / 2, -height / 2), new Vector(width / 2, -height / 2), new Vector(width / 2, height / 2), new Vector(-width / 2, height / 2) };
			return AddSensor(new MoonFixture(this, name, category, ObjectCategory.None) { Offset = position, Vertices = vertices });
		}

		public Sensor AddPolygonSensor(string name, IEnumerable<Vector> vertices, ObjectCategory category)
		{
			return AddSensor(new MoonFixture(this, name, category, ObjectCategory.None) { Vertices = vertices.ToList() });
		}

		public void RemoveObject(VisualObject child)
		{
			Childs.Remove(child);
		}

		/// <summary>
		/// Times the object's changes (or transform changes) have been applied.
		/// </summary>
		public int ChangesApplied { get; private set; }

		public int TransformChangesApplied { get; private set; }

		public System.Action ActionApplyChanges => _applyChanges ?? (_applyChanges = () => ChangesApplied++);

		public System.Action ActionApplyTransformChanged => _applyTransformChanged ?? (_applyTransformChanged = () => TransformChangesApplied++);

		private System.Action _applyChanges;
		private System.Action _applyTransformChanged;

		/// <summary>
		/// Queues the object's changes to be applied at the end of the frame.
		/// </summary>
		public void RiseChanged()
		{
			Scene?.AddOneTimeAction(ActionApplyChanges);
		}

		public void RiseTransformChanged()
		{
			Scene?.AddOneTimeAction(ActionApplyTransformChanged);
		}

		public void ImmediateRiseTransformChanged()
		{
			ActionApplyTransformChanged();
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

			public VisualObject[] ToArray()
			{
				return this.ToList().ToArray();
			}

			public VisualObject Find(System.Predicate<VisualObject> match)
			{
				return this.FirstOrDefault(c => match(c));
			}
		}
	}
}
