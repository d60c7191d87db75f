// Stand-in for the Moon engine's sensor contact arguments.
using System;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Components.Physics
{
	public class ContactArgs : EventArgs
	{
		public MoonFixture Fixture { get; set; }
	}
}
