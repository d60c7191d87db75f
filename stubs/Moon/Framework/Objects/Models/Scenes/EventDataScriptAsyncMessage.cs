// Stand-in for the Moon engine's script message that the sending script waits on: its state runs until a
// behaviour finishes the message.
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class EventDataScriptAsyncMessage : EventDataScriptMessage, IEventDataScriptAsyncMessage
	{
		public EventDataScriptAsyncMessage(string message, object[] parameters)
		{
			Message = message;
			Parameters = parameters;
		}

		public ScriptCommandState State { get; } = new ScriptCommandState { IsExecuting = true };

		public void Finish()
		{
			State.IsExecuting = false;
		}
	}
}
