// Stand-in for the Moon engine's native dialog; the stand-in has no screen, so no one presses its button.
using System;
using System.Threading.Tasks;

namespace Moon.Framework.Objects
{
	public class Dialog
	{
		public Task Execute(string title, string message, string buttonTitle, Action onClick)
		{
			return Task.CompletedTask;
		}
	}
}
