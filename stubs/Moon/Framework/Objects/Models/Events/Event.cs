// Stand-in for the Moon engine's script event: no script runs here; raising it is counted, its
// parameters kept, and it completes at once.
using System.Collections.Generic;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Events
{
	public class Event
	{
		public string Name { get; set; }

		public int RiseCount { get; private set; }

		/// <summary>
		/// The parameters of the last rise.
		/// </summary>
		public Dictionary<string, object> LastParameters { get; private set; }

		/// <summary>
		/// Told of each script event raised.
		/// </summary>
		public static event System.Action<Event> Risen;

		public ScriptCommandState Rise(object sender, Dictionary<string, object> parameters = null, ScriptParametersMode mode = ScriptParametersMode.None)
		{
			RiseCount++;
			LastParameters = parameters;
			Risen?.Invoke(this);
			return new ScriptCommandState { IsExecuting = false };
		}

		public ScriptCommandState Rise(object sender, Dictionary<string, object> parameters, Script.NativeExecutor.ScriptParametersMode mode)
		{
			return Rise(sender, parameters);
		}
	}
}
