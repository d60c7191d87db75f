/*
 * ZaldezoVentil turns off talk animation while it is active and turns it back on when it ends. The
 * three idle subclasses add nothing to it, while the two rotation states switch to
 * ZaldezoVentilIdle once their animation stops.
 */
using Moon.Framework.Objects;

namespace Zaldezo.Players
{
	public class ZaldezoVentil : ZaldezoState
	{

		public override void StateActivated ()
		{
			base.StateActivated ();

			Controller.Behavior.AnimateTalk = false;
		}

		public override void StateDeactivated ()
		{
			base.StateDeactivated ();

			Controller.Behavior.AnimateTalk = true;
		}

	}

	public class ZaldezoVentilIdle : ZaldezoVentil
	{

	}

	public class ZaldezoConsoleIdle : ZaldezoVentil
	{
		
	}

	public class ZaldezoOwlGunIdle : ZaldezoVentil
	{
		
	}

	/// <summary>
	/// One-shot rotations always fall back to ZaldezoVentilIdle when their animation ends, never to
	/// ZaldezoIdle.
	/// </summary>
	public class ZaldezoVentilRotateLeft : ZaldezoVentil
	{
		public override void AfterUpdate ()
		{
			base.AfterUpdate ();

			if (!IsAnimationExecuting ()) {
				Controller.SetState<ZaldezoVentilIdle> ();
			}
		}
	}

	public class ZaldezoVentilRotateRight : ZaldezoVentil
	{
		/// <summary>
		/// Same as the left rotation: the state returns to ZaldezoVentilIdle after the base update
		/// once the animation has finished.
		/// </summary>
		public override void AfterUpdate ()
		{
			base.AfterUpdate ();

			if (!IsAnimationExecuting ()) {
				Controller.SetState<ZaldezoVentilIdle> ();
			}
		}
	}
}
