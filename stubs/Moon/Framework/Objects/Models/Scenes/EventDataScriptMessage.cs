// Stand-in for the Moon engine's script message event: a name and its parameters.
namespace Moon.Framework.Objects.Models.Scenes
{
	public class EventDataScriptMessage : IEventDataScriptMessage
	{
		public string Message { get; set; }

		public object[] Parameters { get; set; }

		public string EventMessage
		{
			get { return Message; }
		}

		public object EventParameters
		{
			get { return Parameters; }
		}

		/// <summary>
		/// The parameter at <paramref name="index"/>, or null when there is none.
		/// </summary>
		public object GetParameter(int index)
		{
			return Parameters != null && index >= 0 && index < Parameters.Length ? Parameters[index] : null;
		}
	}
}
