/*
 * Small interfaces, each giving one group of a player's options: speed, fixture, indicators, path
 * mesh, voices, and talk or scream animation names.
 */
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo
{
	// The parts of a player's internal options that ZaldezoPlayerBehaviorBase reads.

	public interface IVelocityOptions
	{
		/// <summary>
		/// Above this speed the player runs.
		/// </summary>
		float WalkVelocity { get; }
	}

	/// <summary>
	/// A circular fixture of FixtureRadius, shifted by the two offsets.
	/// </summary>
	public interface IFixtureOptions
	{
		float FixtureOffsetX { get; }

		float FixtureOffsetY { get; }

		float FixtureRadius { get; }
	}

	public interface IActivePlayerIndicator
	{
		VisualObject ActivePlayerIndicator { get; }
	}

	public interface IPlayerTargetIndicator
	{
		VisualObject PlayerTargetIndicator { get; }
	}

	public interface IPathMesh
	{
		Mesh2D PathMesh { get; }
	}

	public interface ICancelDisplayer
	{
		VisualObject CancelDisplayer { get; }
	}

	/// <summary>
	/// The sound objects played for each of the player's voice events.
	/// </summary>
	public interface IPlayerVoiceOptions
	{
		Dummy VoiceActivateObject { get; }

		Dummy VoiceActivated { get; }

		Dummy VoiceGoToTarget { get; }

		Dummy VoiceGrabLoot { get; }

		Dummy VoiceObjectActivated { get; }

		Dummy VoiceTargetUnavailable { get; }

		Dummy VoiceIdle { get; }
	}

	/// <summary>
	/// MonkeyAnimatorOptions and WolfAnimatorOptions meet this through their AnimationNameTalk
	/// property.
	/// </summary>
	public interface IPlayerTalkAimator
	{
		string AnimationNameTalk { get; }
	}

	public interface IPlayerScreamAimator
	{
		string AnimationNameScream { get; }
	}
}
