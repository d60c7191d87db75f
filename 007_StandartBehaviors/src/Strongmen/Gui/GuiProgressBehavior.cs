/*
 * Moves a player marker, and an enemy marker when there is one, along a spline in the GUI to show
 * how far each has gone along its path. Load builds the spline geometry from the Path vertices and
 * records the marker's z. Update then turns each frame's path fraction into a point and heading on
 * that spline.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Mathematics.Geometry;

namespace StandartBehaviors.Strongmen.Gui
{
	public class GuiProgressBehavior : PrefabBehavior<GuiProgressBehaviorSharedOptions>, IUpdateBehavior, ILoadBehavior
	{
		private SplineGeometry _splineGeometry;
		private float _z;

		public void Update(UpdateArgs e)
		{
			var behaviorEventsManager = Package.CurrentScene.BehaviorEventsManager;
			var dataPlayer = behaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);
			if (dataPlayer != null)
			{
				float angle;
				// PathPercent is used as a fraction of the spline length, so 0.5 on a spline of
				// length 200 gives the point 100 along it; z is then reset so the marker keeps its
				// original depth.
				var res = _splineGeometry.GetPointByDist(dataPlayer.PathPercent * _splineGeometry.Length, out angle);
				res.z = _z;
				Options.InternalOptions.Indicator.AbsolutePosition = res;
				Options.InternalOptions.Indicator.Rotation = -angle - MathUtils.PiOver2;
				Options.InternalOptions.Indicator.RiseChanged();
			}
			
			var dataEnemy = behaviorEventsManager.ListenEvent<EventDataEnemyChangePosition>(this);
			if (dataEnemy != null)
			{
				float angle;
				var res = _splineGeometry.GetPointByDist(dataEnemy.PathPercent * _splineGeometry.Length, out angle);
				res.z = _z;
				Options.InternalOptions.IndicatorEnemy.Visible = true;
				Options.InternalOptions.IndicatorEnemy.AbsolutePosition = res;
				Options.InternalOptions.IndicatorEnemy.Rotation = -angle - MathUtils.PiOver2;
				Options.InternalOptions.IndicatorEnemy.RiseChanged();
			}
			else
			{
				// With no enemy event this frame, the enemy marker is hidden.
				Options.InternalOptions.IndicatorEnemy.Visible = false;
			}
		}

		public void Load(Moon.Framework.Objects.LoadArgs e)
		{
			_splineGeometry = new SplineGeometry(Options.InternalOptions.Path.GetVertexes().ToList());
			_z = Options.InternalOptions.Indicator.AbsolutePosition.z;
		}
	}
}
