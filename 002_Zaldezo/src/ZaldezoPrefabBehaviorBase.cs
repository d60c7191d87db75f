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

		/// <summary>
		/// Asks the tutorial pointer to point at this object (moved by <paramref name="offset"/>)
		/// this frame: only while <paramref name="player"/> (or, if null, any player) is the active
		/// one, until the tutorial of that type has been done, and for taps only where the game mode
		/// allows them.
		/// </summary>
		public void UpdateTutorial(IZaldezoPlayerBehavior player, Vector offset, Controls.TutorialType type, bool inversed = false)
		{
			var scene = SceneGraphBehavior;
			if (scene?.Tutorial == null || scene.SharedData == null)
				return;
			if (player != null && scene.ActualPlayer != player)
				return;
			if (scene.SharedData.IsTutorialSubmitted(type))
				return;
			if (type == Controls.TutorialType.Tap && scene.GameMode != null && !scene.GameMode.AllowTapTutorial)
				return;
			scene.Tutorial.Show(Sender.AbsolutePosition + offset, type, inversed);
		}

		/// <summary>
		/// The user has done what the tutorial of this type shows; it is not shown again.
		/// </summary>
		public void SubmitTutorial(Controls.TutorialType type)
		{
			SceneGraphBehavior?.SharedData?.SubmitTutorial(type, Package);
		}

		/// <summary>
		/// The active player says that the object has been switched.
		/// </summary>
		public void NotifyObjectActivated()
		{
			SceneGraphBehavior?.ActualPlayer?.PlayVoiceObjectActivated();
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
