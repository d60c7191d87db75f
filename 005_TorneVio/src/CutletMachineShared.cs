/*
 * Holds read-only settings for a cutlet-machine behavior: counts, positions, a delay, names and
 * event references. Each property only returns its backing field, and nothing here computes or
 * checks a value.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;

namespace TorneVio
{
	[GenerateBooster]
	public class CutletMachineShared : BehaviorOptions
	{
		/// <summary>
		/// The field is also set to 1 here, so MaxFlyCount reads 1 even before any loaded value
		/// replaces it.
		/// </summary>
		private int maxFlyCount = 1;
		[MoonDefaultValue("1")]
		public int MaxFlyCount { get { return this.maxFlyCount; } }

		/// <summary>
		/// No check keeps FlyMinX below FlyMaxX; both are returned exactly as stored.
		/// </summary>
		private float flyMinX;
		public float FlyMinX { get { return this.flyMinX; } }

		private float flyMaxX;
		public float FlyMaxX { get { return this.flyMaxX; } }

		private float flyBaseY;
		public float FlyBaseY { get { return this.flyBaseY; } }

		private float offerSkipDelay;
		[MoonDefaultValue("120.000f")]
		public float OfferSkipDelay { get { return this.offerSkipDelay; } }

		private string carriage0;
		public string Carriage0 { get { return this.carriage0; } }
		private string carriage1;
		public string Carriage1 { get { return this.carriage1; } }

		private int tomatoCheeseSandwiches;
		[MoonDefaultValue("3")]
		public int TomatoCheeseSandwiches { get { return this.tomatoCheeseSandwiches; } }

		private int cheeseCucumberSandwiches;
		[MoonDefaultValue("3")]
		public int CheeseCucumberSandwiches { get { return this.cheeseCucumberSandwiches; } }

		private int tomatoCheeseSauceSandwiches;
		[MoonDefaultValue("2")]
		public int TomatoCheeseSauceSandwiches { get { return this.tomatoCheeseSauceSandwiches; } }

		/// <summary>
		/// The three Event options carry MoonUrl, unlike the plain number and string options above.
		/// </summary>
		private Event onFinishScene;
		[MoonUrl]
		public Event OnFinishScene { get { return onFinishScene; } }

		private Event setTime;
		[MoonUrl]
		public Event SetTime { get { return setTime; } }

		private Event offerSkipScene;
		[MoonUrl]
		public Event OfferSkipScene { get { return offerSkipScene; } }
	}
}
