using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Animation;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Platform.Spine;
using Moon.Framework.Platform;
using Moon.Framework.Loaders.Serializers;
using Moon.Framework.Objects.Models.Scenes.Drawers;
using Moon.Framework.Loaders.Models;
using Moon.Framework.Objects.Models.Scripting;
using System.Xml.Serialization;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Mathematics.Shapes;
using Moon.Framework.Extensions;
using Moon.Engine.XmlInfo.PackageLoader;
using Moon.Framework.Objects.Models.Cameras;
using Moon.Framework.Objects.Loaders;
using Moon.Framework.Loaders;
using Moon.Framework.Loaders.Values;
using Moon.Framework.Loaders.Composition;
using Moon.Framework.Loaders.Preprocessors;
using Moon.Framework.Loaders.Serializers.Abstracts;
using Moon.Framework.Objects.Behaviors.Particles;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Audio;
using Moon.Framework.Objects.Models.Contexts;






namespace Zaldezo.Gui
{
	/// <summary>
	/// Curve data: control points plus a tension, and whether the last point joins back to the
	/// first.
	/// </summary>
	public class SplineInfo
	{
		
		public Vector[] Points;

		public float Tension;

		public bool Closed;

	}
}
