using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Common;
using Zaldezo.Gui;

namespace Zaldezo
{
	/// <summary>
	/// A prefab behaviour of a level: the scene's behaviour loads and updates it in its UpdateOrder
	/// group, and the mini-map draws it.
	/// </summary>
	public abstract class ZaldezoPrefabBehaviorBase<TOptions> : PrefabBehavior<TOptions>, IOrderedUpdate, IMapObject
	{
		/// <summary>
		/// The behaviour of the scene being played (also for objects of the GUI scene).
		/// </summary>
		public ISceneGraphBehavior SceneGraphBehavior
		{
			get
			{
				return (Package?.CurrentScene?.BehaviorInstance ?? Scene?.BehaviorInstance) as ISceneGraphBehavior;
			}
		}

		public SceneGraph SceneGraph
		{
			get { return SceneGraphBehavior.SceneGraph; }
		}

		public virtual void Preload()
		{
		}

		public virtual void Load(LoadArgs e)
		{
		}

		public virtual void Update(UpdateArgs e)
		{
		}

		public virtual UpdateOrder GetUpdateOrder()
		{
			return UpdateOrder.DynamicObject;
		}

		/// <summary>
		/// Moves a child of the prefab into the prefab's layer, so that it no longer follows the
		/// prefab's transform.
		/// </summary>
		public void ExtractChild(VisualObject child)
		{
			Sender.RemoveObject(child);
			Sender.GetLayer().AddObject(child);
		}

		public virtual Vector GetMapObjectPosition()
		{
			return Sender.AbsolutePosition;
		}

		public virtual float GetXMapScale()
		{
			return Sender.ScaleX;
		}

		public virtual float GetMapAlpha()
		{
			return Sender.Visible ? Sender.ColorA : 0;
		}

		public virtual float GetMapRotation()
		{
			return Sender.Rotation;
		}

		public virtual int GetMapComponentIndex()
		{
			return 0;
		}

		public virtual string GetMapText()
		{
			return null;
		}

		public virtual Vector GetMapTextOffset()
		{
			return Vector.Empty;
		}

		public virtual int[] MapFigures()
		{
			return Constants.EmptyMapFigures;
		}

		public virtual Vector[] MapFiguresOffset()
		{
			return new Vector[0];
		}
	}
}
