// Stand-in for the Moon engine's hand tracking: the marker positions that are set on it.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Platform.Input
{
	public class Hands
	{
		public Hand Left { get; } = new Hand();

		public Hand Right { get; } = new Hand();

		public Hand GetLeft()
		{
			return Left;
		}

		public Hand GetRight()
		{
			return Right;
		}

		public class Hand
		{
			public Dictionary<HandMarkers, Vector> Markers { get; } = new Dictionary<HandMarkers, Vector>();

			public Vector GetMarker(HandMarkers marker)
			{
				return Markers.TryGetValue(marker, out var position) ? position : Vector.Empty;
			}
		}
	}
}
