// Stand-in for the Moon engine's graph arc: a plain record of its ends and data.
namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class Arc : IArc
	{
		public Arc(INode from, INode to, object userData)
		{
			From = from;
			To = to;
			UserData = userData;
		}

		public INode From { get; }

		public INode To { get; }

		public object UserData { get; }
	}
}
