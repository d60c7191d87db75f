// Stand-in for the Moon engine's raising of a script event in a given parameters mode: no script runs here, so the mode and the flag change nothing.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Events;

namespace Moon.Framework.Script.NativeExecutor
{
	public static class EventRiseExtensions
	{
		public static ScriptCommandState Rise(this Event e, object sender, Dictionary<string, object> parameters, ScriptParametersMode mode, bool flag)
		{
			return e.Rise(sender, parameters);
		}
	}
}
