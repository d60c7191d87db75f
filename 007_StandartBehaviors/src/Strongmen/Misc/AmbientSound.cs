/*
 * Counts a random pause down by each Update's elapsed time, plays the sound when the pause runs
 * out, then draws a new pause. The periods come from the dummy's native data, or from a fresh
 * options object when the dummy carries another type.
 */
namespace StandartBehaviors.Strongmen.Misc
{
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects.Behaviors.States;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;

    /// <summary>
    /// An ambient sound at a dummy: it plays again after a random pause between the dummy's
    /// PeriodMin and PeriodMax seconds.
    /// </summary>
    public class AmbientSound
    {
        private readonly ISoundSource _sound;
        private readonly NativeDataModelAmbientSound _options;
        private float _left;

        public AmbientSound(Dummy source)
        {
            this._sound = SoundSourceFactory.CreateSoundSource(source);
            this._options = source.NativeDataModel as NativeDataModelAmbientSound ?? new NativeDataModelAmbientSound();
            this._left = this.NextPause();
        }

        public void Update(float time)
        {
            this._left -= time;
            // Time past zero is dropped: with 0.2 left and 0.5 elapsed the sound plays, and the
            // next pause starts whole.
            if (this._left > 0)
                return;
            this._sound?.Play(false);
            this._left = this.NextPause();
        }

        private float NextPause()
        {
            return MathF.Random(this._options.PeriodMin, this._options.PeriodMax);
        }
    }
}
