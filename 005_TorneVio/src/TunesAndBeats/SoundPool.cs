/*
 * Plays preloaded sound instances in turn. Each Play takes the front instance, plays it and puts
 * it back at the end, so quick repeats use different instances.
 */
using System.Collections.Generic;
using Moon.Framework.Platform.Sound;

namespace TorneVio.TunesAndBeats
{
	public class SoundPool
	{
		private readonly Queue<ISoundEffectInstance> _playQueue = new Queue<ISoundEffectInstance>();

		public void PushInstance(ISoundEffectInstance instance)
		{
			this._playQueue.Enqueue(instance);
		}

		public void Play()
		{
			// An empty pool throws InvalidOperationException here.
			var nextSound = this._playQueue.Dequeue();
			nextSound.Play(false);
			this._playQueue.Enqueue(nextSound);
		}
	}
}
