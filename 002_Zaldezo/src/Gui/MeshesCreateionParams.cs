/*
 * Plain settings for building a map mesh: an offset, width and height, top and bottom texture
 * values, and a Z value. MapConstants defines the shared instances.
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
	public class MeshesCreateionParams
	{

		/// <summary>
		/// Defaults to Vector.Empty; of the MapConstants entries, only Ladder sets it.
		/// </summary>
		public Vector Offset = Vector.Empty;

		public float Width;

		public float Height;

		public float TextureTop;

		public float TextureBottom;

		public float Z;

	}
}
