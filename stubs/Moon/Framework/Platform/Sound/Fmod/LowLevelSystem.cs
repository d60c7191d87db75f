// Stand-in for FMOD's low-level system as the Moon engine holds it: a mixer that is suspended or running.
namespace Moon.Framework.Platform.Sound.Fmod
{
	public class LowLevelSystem
	{
		public bool IsSuspended { get; private set; }

		public void mixerSuspend()
		{
			IsSuspended = true;
		}

		public void mixerResume()
		{
			IsSuspended = false;
		}
	}
}
