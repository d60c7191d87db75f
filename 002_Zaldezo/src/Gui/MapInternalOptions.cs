/*
 * Options of the map prefab that can be set in the editor: a scale plus the sprite, mesh and text
 * templates the map draws with. Each template property carries the same MoonTypeConverter and
 * MoonTypeEditor attributes, naming the custom-object converter and the visual-object editor. The
 * class is marked with GenerateBooster.
 */
using System;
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
	[GenerateBooster]
	public class MapInternalOptions : PrefabInternalOptions
	{
		/// <summary>
		/// MapObjectContainer.AddClone multiplies the origin sprite's scale by a scale value passed
		/// in.
		/// </summary>
		public float Scale { get; set; }

		/// <summary>
		/// SpriteItem templates, one per kind of object the map can show, each under the name it is
		/// configured with.
		/// </summary>
		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Zaldezo { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Wolf { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Vasya { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem HelpVasya { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Button { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Lift { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Magnet { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Bridge { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Box { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Trigger { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem OvlGun { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Door { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Casket { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Console { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Ventil { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Monkey { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Enemy { get; set; }

		/// <summary>
		/// MapObjectContainer has a matching OriginFigure slot whose clones pick their image by
		/// component index.
		/// </summary>
		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public SpriteItem Figures { get; set; }

		/// <summary>
		/// Mesh2D templates for ladders, lift splines and the tile and angle pieces of platforms
		/// and rails. MapConstants holds sizing settings under the names Ladder, Lifts, Platforms
		/// and Rails.
		/// </summary>
		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D Ladder { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D LiftSplines { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D PlatformsTile { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D PlatformsAngle { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D RailsTile { get; set; }

		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public Mesh2D RailsAngle { get; set; }

		/// <summary>
		/// Text template; MapObjectContainer clones text items from its OriginText slot for objects
		/// that have map text.
		/// </summary>
		[MoonTypeConverter("CustomObject")][MoonTypeEditor("CustomVisualObject")]
		public TextItem TextIndexes { get; set; }

	}


}
