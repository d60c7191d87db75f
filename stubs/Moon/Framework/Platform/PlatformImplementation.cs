// Stand-in for the Moon engine's Android platform: the app's suspend, resume and back events, and opening links.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public class PlatformImplementation
	{
		public EventHandler Suspended;
		public EventHandler Resumed;
		public EventHandler BackPressed;

		/// <summary>
		/// The stand-in is never the editor.
		/// </summary>
		public bool IsEditor { get; set; }

		/// <summary>
		/// The stand-in has no browser: opened links are kept in order.
		/// </summary>
		public readonly List<string> OpenedUrls = new List<string>();

		public void OpenUrl(string url)
		{
			OpenedUrls.Add(url);
		}
	}
}
