// Stand-in for the Moon engine's particle helpers: start and stop an emitter, if there is one.
namespace Moon.Framework.Objects.Models.Entities.Emitters
{
	public static class Emitter
	{
		public static void Start(ParticlesEmitter emitter)
		{
			emitter?.Start();
		}

		public static void Stop(ParticlesEmitter emitter)
		{
			emitter?.Stop();
		}
	}
}
