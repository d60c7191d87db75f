/*
 * Shared settings for building the map's ladder, platform, rail and lift meshes, each held as a
 * static MeshesCreateionParams instance. The fields are public and assignable, so changing one of
 * these objects or its fields affects every user of it.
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
	public static class MapConstants
	{

		/// <summary>
		/// Ladder is the only entry with a non-empty offset, -10 on Y.
		/// </summary>
		public static MeshesCreateionParams Ladder = new MeshesCreateionParams ()
		{
			Offset = new Vector (0, -10),

			Width = 38.5f,
			Height = 82,
			TextureTop = 0.35f,
			TextureBottom = 0.61f,

		};

		public static MeshesCreateionParams Platforms = new MeshesCreateionParams ()
		{

			Width = 14,
			Height = 14,
			TextureTop = 0.33f,
			TextureBottom = 0.66f,

		};

		public static MeshesCreateionParams Rails = new MeshesCreateionParams ()
		{
			Width = 11.5f,
			Height = 11.5f,
			TextureTop = 0.33f,
			TextureBottom = 0.66f,
		};

		public static MeshesCreateionParams Lifts = new MeshesCreateionParams()
		{
			Width = 19,
			Height = 75,
			TextureTop = 0.35f,
			TextureBottom = 0.65f,
		};

	}
}
