/*
 * Presets for ObjectScreenMover. StartVelocity is used until the StartPeriod fraction of the
 * flight. The velocity is then lerped toward the target-seeking one until LerpPeriod, then that
 * one is used alone. Scale is the size factor reached at the end.
 */
using Moon.Framework.Mathematics;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class MoveToGuiConfiguration
    {
        public Vector StartVelocity;
        public float StartPeriod;
        public float LerpPeriod;

        public float Duration;

        public float Scale;


        public static MoveToGuiConfiguration Default = new MoveToGuiConfiguration()
        {
            StartVelocity = Vector.Empty,
            StartPeriod = 0,
            LerpPeriod = 0,
            Duration = 0.5f,
            Scale = 1
        };

        /// <summary>
        /// With both periods 0, the fixed (1000, 500) velocity is used only on the first frame,
        /// when the elapsed fraction is exactly 0.
        /// </summary>
        public static MoveToGuiConfiguration Coin = new MoveToGuiConfiguration()
        {
            StartVelocity = new Vector(1000, 500),
            StartPeriod = 0,
            LerpPeriod = 0,
            Duration = 0.5f
            ,
            Scale = 0.5f
        };

        /// <summary>
        /// LerpPeriod 1 blends from standstill to the seeking velocity across the whole flight.
        /// </summary>
        public static MoveToGuiConfiguration Health = new MoveToGuiConfiguration()
        {
            StartVelocity = new Vector(0, 0),
            StartPeriod = 0,
            LerpPeriod = 1,
            Duration = 0.5f
            ,
            Scale = 0.5f
        };

        public static MoveToGuiConfiguration Power = new MoveToGuiConfiguration()
        {
            StartVelocity = new Vector(0, 0),
            StartPeriod = 0,
            LerpPeriod = 1,
            Duration = 0.5f
            ,
            Scale = 0.5f
        };
    }
}
