using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen
{
	/// <summary>
	/// Where the player is, published every frame by the player behaviour.
	/// </summary>
	public class EventDataPlayerChangePosition
	{
		public float PlayerPositionX;
		public float PlayerPositionY;
		public float PlayerPositionZ;
		public float PlayerFixturePositionX;
		public float PlayerFixturePositionY;
		public float PlayerFixturePositionZ;
		public float FixtureRadius;
		public float PathPercent;
		public bool LeftTap;
		public bool RightTap;
		public bool IsOnGround;
		public bool ReceivedDamage;
		public bool Reverse;
	}

	/// <summary>
	/// The player's health, 0 to 1.
	/// </summary>
	public class EventDataPlayerHealth
	{
		public float Health;
	}

	/// <summary>
	/// A circle attack: whatever lies within Radius of Center is hit.
	/// </summary>
	public class EventDataCirlceAttack
	{
		public EventDataCirlceAttack(string damageSourceName)
		{
			DamageSourceName = damageSourceName;
		}

		public string DamageSourceName;
		public Vector Center;
		public float Radius;

		/// <summary>
		/// Whether a circle at <paramref name="position"/> of <paramref name="radius"/> touches the
		/// attack's circle.
		/// </summary>
		public bool HasCollistion(Vector position, float radius)
		{
			return (position - Center).GetLength() <= Radius + radius;
		}
	}

	public class EventDataPlayerCirlceAttack : EventDataCirlceAttack
	{
		public EventDataPlayerCirlceAttack(string damageSourceName)
			: base(damageSourceName)
		{
		}

		public ISoundSource HitSound;
		public IPlayerStarter PlayerStarter;

		/// <summary>
		/// Number of the attack, so a listener counts each one once; below 0 when it is not an
		/// attack of the player's own.
		/// </summary>
		public int AttackIndex;
	}

	public class EventDataEnemyCirlceAttack : EventDataCirlceAttack
	{
		public EventDataEnemyCirlceAttack(string damageSourceName)
			: base(damageSourceName)
		{
		}
	}

	public class EventDataEnemyAttack
	{
		public List<Vector> AttackPositions = new List<Vector>();
		public string EnemyName;
	}

	/// <summary>
	/// An enemy has been defeated.
	/// </summary>
	public class EventDataEnemyDefeat
	{
		public object Enemy;

		public static EventDataEnemyDefeat GetData(object enemy)
		{
			return new EventDataEnemyDefeat { Enemy = enemy };
		}
	}

	public class EventDataEnemyChangePosition
	{
		public float PathPercent;
		public Vector Position;
	}

	public class EventDataPlayerDamageContact
	{
		public EventDataPlayerDamageContact(string damageSourceName)
		{
			DamageSourceName = damageSourceName;
		}

		public string DamageSourceName;

		/// <summary>
		/// Set when the damage comes from thorns.
		/// </summary>
		public bool Throns;
	}

	public class EventDataPlayerTramploline
	{
		public float JumpVelocity;
	}

	/// <summary>
	/// A message sent by a script, with its parameters.
	/// </summary>
	public class EventDataScriptMessage
	{
		public string Message;
		public object[] EventParameters;

		public object GetParameter(int index)
		{
			return EventParameters != null && index >= 0 && index < EventParameters.Length ? EventParameters[index] : null;
		}
	}

	public class EventDataTimeout
	{
		public float TimeLeft;
	}

	public class EventDataTimeoutRefill
	{
		public float Time;
	}

	public class EventDataHealthPicked
	{
	}

	public class EventDataCoinPicked
	{
		public static readonly EventDataCoinPicked Default = new EventDataCoinPicked();
	}

	public class EventDataMagnetActivated
	{
		public float Range;
		public string SlotName = "magnet";
	}

	public class EventDataMagnetDeactivated
	{
		public static readonly EventDataMagnetDeactivated Default = new EventDataMagnetDeactivated();
		public string SlotName = "magnet";
	}

	public class EventDataSuperpowerActivated
	{
		public float VelocityScale;
		public string SlotName = "superpower";
	}

	public class EventDataSuperpowerDeactivated
	{
		public static readonly EventDataSuperpowerDeactivated Default = new EventDataSuperpowerDeactivated();
		public string SlotName = "superpower";
	}

	public class EventDataGuiCoinPosition
	{
		public static readonly EventDataGuiCoinPosition Default = new EventDataGuiCoinPosition();
		public Vector Position;
	}

	public class EventDataGuiLivesPosition
	{
		public Vector Position;
	}

	public class EventDataPowerUpSlotPosition
	{
		public Vector Position;
	}
}
