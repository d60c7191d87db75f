// Stand-in for the Moon engine's switchable behaviour: a trigger turns it on and off.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface ITriggerBehavior
	{
		bool Enabled { get; set; }
	}
}
