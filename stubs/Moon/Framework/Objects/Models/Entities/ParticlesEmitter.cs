// Stand-in for the Moon engine's particles emitter: nothing is drawn; it keeps whether it runs.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class ParticlesEmitter : VisualObject
	{
	}
}
