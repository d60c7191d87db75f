// Stand-in for XNA's GamerServices Guide: trial mode always on, no marketplace, no sign-in UI.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
	/// <summary>
	/// The system guide. This game is never bought here: trial mode stays on, the marketplace
	/// sells nothing and no sign-in panel is ever shown.
	/// </summary>
	public static class Guide
	{
		public static bool IsTrialMode
		{
			get { return true; }
		}

		/// <summary>No guide panel is ever open.</summary>
		public static bool IsVisible
		{
			get { return false; }
		}

		/// <summary>There is no marketplace: nothing is shown and nothing is sold.</summary>
		public static void ShowMarketplace(PlayerIndex player)
		{
		}

		/// <summary>There is no sign-in service: nothing is shown and nobody signs in.</summary>
		public static void ShowSignIn(int paneCount, bool onlineOnly)
		{
		}
	}
}
