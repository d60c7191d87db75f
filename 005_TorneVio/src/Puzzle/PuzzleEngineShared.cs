/*
 * Grid and image-size options for PuzzleEngine: the image is split into Columns by Rows cells,
 * each ImageWidth/Columns by ImageHeight/Rows after integer division.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace TorneVio.Puzzle
{
	[GenerateBooster]
	public class PuzzleEngineShared : BehaviorOptions
	{
		private int columns;
		[MoonDefaultValue("4")]
		public int Columns { get { return columns; } }

		private int rows;
		[MoonDefaultValue("4")]
		public int Rows { get { return rows; } }

		private int imageWidth;
		public int ImageWidth { get { return imageWidth; } }

		private int imageHeight;
		public int ImageHeight { get { return imageHeight; } }
	}
}
