// Stand-in for the Moon engine's behaviours typed by their sender (and options).
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scripting
{
	public abstract class Behavior<TSender> : BasicBehavior where TSender : VisualObject
	{
		public TSender Sender => (TSender)SenderObject;
	}

	public abstract class Behavior<TSender, TOptions> : Behavior<TSender> where TSender : VisualObject
	{
		public TOptions Options => (TOptions)SenderObject.BehaviorOptions;
	}
}
