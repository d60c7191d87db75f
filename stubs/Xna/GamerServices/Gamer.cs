// Stand-in for XNA's GamerServices gamer profiles: no gamer is ever signed in.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
	public abstract class Gamer
	{
		static readonly SignedInGamerCollection _signedInGamers = new SignedInGamerCollection();

		public static SignedInGamerCollection SignedInGamers
		{
			get { return _signedInGamers; }
		}
	}

	public abstract class SignedInGamer : Gamer
	{
		public abstract bool IsSignedInToLive { get; }

		public abstract bool IsGuest { get; }
	}

	/// <summary>The profiles signed in on each controller: always none.</summary>
	public class SignedInGamerCollection
	{
		public SignedInGamer this[PlayerIndex index]
		{
			get { return null; }
		}
	}
}
