// Stand-in for the Moon engine's particles emitter: nothing is drawn; it keeps whether it runs
// and how often it was restarted.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class ParticlesEmitter : VisualObject
	{
		public bool IsExecuting { get; private set; }

		public int Restarts { get; private set; }

		/// <summary>
		/// The spline the particles are emitted along.
		/// </summary>
		public Spline Path { get; set; }

		public void Execute()
		{
			IsExecuting = true;
		}

		public void Restart()
		{
			Restarts++;
			IsExecuting = true;
		}

		public void Start()
		{
			Execute();
		}

		public void Stop()
		{
			IsExecuting = false;
		}
	}
}
