// Stand-in for the Moon engine's behaviours typed by their sender (an object or a scene) and options.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scripting
{
	public abstract class Behavior<TSender> : BasicBehavior where TSender : class
	{
		public TSender Sender => (TSender)(SenderObject ?? (object)SenderScene);
	}

	public abstract class Behavior<TSender, TOptions> : Behavior<TSender> where TSender : class
	{
		public TOptions Options => (TOptions)(SenderObject != null ? SenderObject.BehaviorOptions : SenderScene?.BehaviorOptions);
	}
}
