using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.CameraController;
using Zaldezo.Common;

namespace Zaldezo
{
	/// <summary>
	/// A hero the user walks along the scene graph.
	/// </summary>
	public interface IZaldezoPlayerBehavior : ICameraTarget
	{
		SceneGraphNode PlayerNode { get; }

		bool IsEnabled { get; }

		void MoveToPosition(Vector position, Vector remoteOffset);

		void NotifyPlayerControlChanged();

		void FocusCamera(Action callback);

		Vector GetPosition();

		void TerminatePath();

		void PlayVoiceObjectActivated();
	}
}
