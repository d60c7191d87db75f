using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// Something that casts a shadow mesh on the ground below it.
	/// </summary>
	public interface IShadowCaster
	{
		Mesh2D ShadowMesh { get; }

		Vector CasterPosition { get; }

		float ShadowOffset { get; }

		bool ReverseDirection { get; }

		float ShadowSize { get; }

		float ShadowWeight { get; }

		float CenterOffset { get; }
	}
}
