namespace Zaldezo.Common
{
	/// <summary>
	/// A way between two nodes of the scene graph; a player may take it in both directions.
	/// </summary>
	public class SceneGraphArc
	{
		public SceneGraphArc(SceneGraphNode a, SceneGraphNode b, SceneGraphArcType type, object userData)
		{
			A = a;
			B = b;
			Type = type;
			UserData = userData;
		}

		public SceneGraphNode A { get; }

		public SceneGraphNode B { get; }

		public SceneGraphArcType Type { get; set; }

		public bool Enabled { get; set; } = true;

		public bool BlockedByEnemy { get; set; }

		/// <summary>
		/// What the arc belongs to (a door, a bridge...), as its builder gave it.
		/// </summary>
		public object UserData { get; set; }

		/// <summary>
		/// The other end of the arc from <paramref name="node"/>.
		/// </summary>
		public SceneGraphNode GetConnection(SceneGraphNode node)
		{
			return node == A ? B : A;
		}

		public bool IsWalk()
		{
			return Type == SceneGraphArcType.Walk;
		}

		/// <summary>
		/// The end with the smaller x.
		/// </summary>
		public SceneGraphNode GetLeft()
		{
			return A.Position.x <= B.Position.x ? A : B;
		}

		public SceneGraphNode GetRight()
		{
			return A.Position.x <= B.Position.x ? B : A;
		}
	}
}
