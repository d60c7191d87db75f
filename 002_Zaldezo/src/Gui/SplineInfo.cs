/*
 * Plain data describing one spline: its points, a tension value and a flag for whether the curve
 * is closed.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Platform.Spine;
using Moon.Framework.Platform;
using Moon.Framework.Objects.Models.Scripting;
using System.Xml.Serialization;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Behaviors.States;






namespace Zaldezo.Gui
{
	public class SplineInfo
	{
		
		/// <summary>
		/// Null until assigned; nothing in this class checks it.
		/// </summary>
		public Vector[] Points;

		public float Tension;

		public bool Closed;

	}
}
