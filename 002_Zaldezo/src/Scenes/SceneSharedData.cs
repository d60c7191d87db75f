using System.Collections.Generic;
using Moon.Framework.Objects.Models;
using Zaldezo.Controls;

namespace Zaldezo.Scenes
{
	/// <summary>
	/// State the scene's behaviours share within a frame.
	/// </summary>
	public class SceneSharedData
	{
		/// <summary>
		/// False while a script holds the players.
		/// </summary>
		public bool PlayerControl { get; set; } = true;

		/// <summary>
		/// The figures of the pressure buttons held this frame.
		/// </summary>
		public ButtonsSymbolCode ActualCode { get; set; }

		public bool WasTap { get; set; }

		private readonly Dictionary<TutorialType, int> _tutorials = new Dictionary<TutorialType, int>();

		private static string TutorialVariable(TutorialType type)
		{
			return "Tutorial" + type;
		}

		/// <summary>
		/// Reads how often each tutorial has been done from the package's variables.
		/// </summary>
		public void LoadTitorialsCounter(DataPackage package)
		{
			_tutorials.Clear();
			foreach (TutorialType type in System.Enum.GetValues(typeof(TutorialType)))
			{
				_tutorials[type] = package?.GetVariable(TutorialVariable(type)) is int count ? count : 0;
			}
		}

		public bool IsTutorialSubmitted(TutorialType type)
		{
			return _tutorials.TryGetValue(type, out var count) && count > 0;
		}

		public void SubmitTutorial(TutorialType type, DataPackage package)
		{
			_tutorials.TryGetValue(type, out var count);
			_tutorials[type] = count + 1;
			package?.SetVariable(TutorialVariable(type), count + 1);
		}
	}
}
