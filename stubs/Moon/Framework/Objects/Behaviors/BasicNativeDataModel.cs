// Stand-in for the Moon engine's data model attached to an object (its NativeDataModel).
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors
{
	public class BasicNativeDataModel
	{
		/// <summary>
		/// The editor calls this when the model is attached to <paramref name="sender"/>.
		/// </summary>
		public virtual void OnCreate(VisualObject sender)
		{
		}
	}
}
