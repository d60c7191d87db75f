// Stand-in for the Moon engine's empty object (a point with children); it starts and stops the
// particle emitters under it.
using System.Linq;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Dummy : VisualObject
	{
		private ParticlesEmitter[] Emitters()
		{
			return Childs.OfType<ParticlesEmitter>().ToArray();
		}

		public void ExecuteChildsEmitters()
		{
			foreach (var emitter in Emitters())
				emitter.Execute();
		}

		public void RestartChildsEmitters()
		{
			foreach (var emitter in Emitters())
				emitter.Restart();
		}

		public void StopChildsEmitters()
		{
			foreach (var emitter in Emitters())
				emitter.Stop();
		}
	}
}
