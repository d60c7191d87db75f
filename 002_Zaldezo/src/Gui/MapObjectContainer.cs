/*
 * Keeps a pool of clones for drawing one kind of map object. Clear hides every clone and resets
 * the counters. Each AddClone call then reuses the next clone, or clones the origin when the pool
 * is too short, and sets its mirroring, scale, alpha, rotation, position and image from the
 * IMapObject. An optional caption and any figure sprites come from their own pools in the same
 * way. Clones are never removed, so each pool grows to the largest count used between Clears.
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
using System.Collections.Generic;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Behaviors.States;


namespace Zaldezo.Gui
{
	public class MapObjectContainer
	{

		public List<SpriteItem> Clones = new List<SpriteItem> ();

		public List<TextItem> ClonesText = new List<TextItem> ();

		public List<SpriteItem> ClonesFigures = new List<SpriteItem> ();

		public Type Type;

		public SpriteItem OriginSprite;

		public TextItem OriginText;

		public SpriteItem OriginFigure;

		/// <summary>
		/// Next free index in each pool; entries below it are in use in the current pass.
		/// </summary>
		private int _count;

		private int _countText;

		private int _countFigures;

		public void Clear ()
		{
			// Without an origin sprite no clones were ever made, so there is nothing to hide.
			if (OriginSprite == null)
			{
				return;
			}

			foreach (var clone in Clones)
			{
				clone.Visible = false;
			}

			foreach (var clone in ClonesText)
			{
				clone.Visible = false;
			}

			foreach (var clone in ClonesFigures)
			{
				clone.Visible = false;
			}

			_count = 0;
			_countText = 0;
			_countFigures = 0;
		}

		public void AddClone (IMapObject obj, float scale, Vector position)
		{
			if (OriginSprite == null)
			{
				return;
			}

			// Grows the pool until index _count exists, cloning the origin sprite.
			while (Clones.Count <= _count)
			{
				Clones.Add (OriginSprite.AddClone () as SpriteItem);
			}

			var clone = Clones [_count];

			clone.Visible = true;

			// The sign of the object's X map scale decides mirroring: origin ScaleX 2 with scale
			// 0.5 gives 1, or -1 for a negative map scale.
			if (obj.GetXMapScale () > 0)
			{
				clone.Transform.ScaleX = OriginSprite.Transform.ScaleX * scale;
			}
			else
			{
				clone.Transform.ScaleX = -OriginSprite.Transform.ScaleX * scale;
			}

			clone.ColorA = obj.GetMapAlpha ();
			clone.Rotation = obj.GetMapRotation ();
			clone.Transform.ScaleY = OriginSprite.Transform.ScaleY * scale;
			clone.Transform.Position = position;
			// The image is taken from the clone's own component list at the object's map component
			// index.
			clone.SpriteImage = clone.Components [obj.GetMapComponentIndex ()].Name;
			clone.ImmediateRiseTransformChanged ();

			_count += 1;

			if (!string.IsNullOrEmpty (obj.GetMapText ()) && OriginText != null)
			{
				while (ClonesText.Count <= _countText)
				{
					ClonesText.Add (OriginText.AddClone () as TextItem);
				}

				var clonetext = ClonesText [_countText];
				clonetext.Visible = true;
				var offset = obj.GetMapTextOffset ();

				// The caption sits at the object's text offset, with Z moved by -2 from the
				// object's position.
				clonetext.Transform.Position = position + new Vector (offset.x, offset.y, -2);
				clonetext.Text = obj.GetMapText ();
				clonetext.ImmediateRiseTransformChanged ();

				_countText += 1;
			}


			var figures = obj.MapFigures ();
			var figuresOffset = obj.MapFiguresOffset ();
			var rotation = obj.GetMapRotation ();

			if (OriginFigure != null)
			{
				for (int i = 0; i < figures.Length; i++)
				{
					var offset = figuresOffset [i];
					var figure = figures [i];

					while (ClonesFigures.Count <= _countFigures)
					{
						ClonesFigures.Add (OriginFigure.AddClone () as SpriteItem);
					}

					var clonefigure = ClonesFigures [_countFigures];
					clonefigure.Visible = true;

					// The figure offset is rotated by the negated object rotation before being
					// added, and the figure clone then gets the object's rotation.
					clonefigure.Transform.Position = position + new Vector (offset.x, offset.y, -2).RotateZ (-rotation);

					// An out-of-range figure index leaves the reused clone with whatever image it
					// had before.
					if (figure < clonefigure.Components.Count)
					{
						clonefigure.SpriteImage = clonefigure.Components [figure].Name;
					}

					clonefigure.ImmediateRiseTransformChanged ();
					clonefigure.Rotation = rotation;

					_countFigures += 1;
				}
			}
		}

	}
}
