/*
 * Pairs a button's bounds with the sound pool it plays; Sound stays null until a binding is made.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics.Geometry;

namespace TorneVio.TunesAndBeats
{
	[GenerateBooster]
	public class ButtonsAndBounds
	{
		public SoundPool Sound;
		public Bounds Bounds;
	}
}
