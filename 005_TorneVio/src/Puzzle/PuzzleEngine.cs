/*
 * On load, scans the scene for a 2D mesh whose behavior is a PuzzleModule. It then adds one clone
 * of that mesh per grid cell, Columns times Rows in all, and keeps the clones in puzzleModules.
 * Update does nothing.
 */
using System.Collections.Generic;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace TorneVio.Puzzle
{
	public class PuzzleEngine : Behavior<GameScene, PuzzleEngineShared>, ILoadBehavior, IUpdateBehavior
	{
		public List<Mesh2D> puzzleModules = new List<Mesh2D>();
		public Mesh2D puzzleModule;

		public void Load(LoadArgs e)
		{
			// If several objects match, the last one visited is kept, since each match overwrites
			// the field.
			this.Scene.Foreach(delegate(BasicObject o)
			{
				if (o is VisualObject && (o as VisualObject).BehaviorInstance is PuzzleModule)
				{
					puzzleModule = o as Mesh2D;
				}
				return;
			});
			// Without a template mesh no clones are made and the list stays empty.
			if (puzzleModule == null)
			{
				return;
			}
			int rows = Options.Rows;
			int columns = Options.Columns;
			// Integer division: a 1000-wide image over 3 columns gives cells 333 wide. Columns or
			// Rows of zero throws DivideByZeroException here.
			int width = Options.ImageWidth / columns;
			int height = Options.ImageHeight / rows;
			// With the default 4 by 4 grid this adds 16 clones.
			for (int i = 0; i < columns; i++)
			{
				for (int j = 0; j < rows; j++)
				{
					Mesh2D clone = this.puzzleModule.AddClone() as Mesh2D;
					this.puzzleModules.Add(clone);
				}
			}
		}

		public void Update(UpdateArgs e)
		{
		}
	}
}
