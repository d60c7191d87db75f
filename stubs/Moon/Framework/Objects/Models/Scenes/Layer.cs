// Stand-in for the Moon engine's scene layer: a named group of objects.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class Layer : VisualObject
	{
		public ChildsCollection Objects => Childs;

		public LayerType LayerType { get; set; }

		public void AddObject(VisualObject item)
		{
			Childs.Add(item);
		}

		public void RemoveObject(VisualObject item)
		{
			Childs.Remove(item);
		}
	}
}
