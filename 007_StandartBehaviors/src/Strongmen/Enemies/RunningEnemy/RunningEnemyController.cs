/*
 * Builds the running enemy's four animation states and their sounds once, from the behavior's
 * options. The behavior then switches between them by type through SetState. It needs
 * behavior.EnemyOptions to be set before construction, because every state's animation name comes
 * from there.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.RunningEnemy
{
  public class RunningEnemyController : AnimationStateController<RunningEnemyBehavior>
  {
    public RunningEnemyController(RunningEnemyBehavior behavior)
      : base(behavior, true)
    {
      // Registering GetReady1 here lets RunningEnemyStateGetReady play it as a voice by its source
      // when it activates.
      this.SoundController.AddSound(SoundSourceFactory.CreateSoundSource(this.Behavior.Options.InternalOptions.SoundSourceGetReady1), SoundType.Sound);
      RunningEnemyStateIdle runningEnemyStateIdle = new RunningEnemyStateIdle();
      runningEnemyStateIdle.AnimationName = this.Behavior.EnemyOptions.AnimationNameIdle;
      this.AddState<RunningEnemyStateIdle>(runningEnemyStateIdle);
      RunningEnemyStateGetReady enemyStateGetReady = new RunningEnemyStateGetReady();
      enemyStateGetReady.AnimationName = this.Behavior.EnemyOptions.AnimationNameGetRady;
      enemyStateGetReady.Sound = SoundSourceFactory.CreateSoundSource(this.Behavior.Options.InternalOptions.SoundSourceGetReady);
      // GetReady plays its animation once. The behavior moves to Run only when
      // IsAnimationExecuting reports false, so the change depends on this animation ending.
      enemyStateGetReady.AnimationCircled = false;
      enemyStateGetReady.SoundLooped = false;
      enemyStateGetReady.SoundType = SoundType.Voice;
      this.AddState<RunningEnemyStateGetReady>(enemyStateGetReady);
      RunningEnemyStateRun runningEnemyStateRun = new RunningEnemyStateRun();
      runningEnemyStateRun.AnimationName = this.Behavior.EnemyOptions.AnimationNameRun;
      runningEnemyStateRun.Sound = SoundSourceFactory.CreateSoundSource(this.Behavior.Options.InternalOptions.SoundSourceRun);
      // The run sound loops for as long as the Run state lasts.
      runningEnemyStateRun.SoundLooped = true;
      runningEnemyStateRun.SoundType = SoundType.Sound;
      this.AddState<RunningEnemyStateRun>(runningEnemyStateRun);
      RunningEnemyStateDefeat enemyStateDefeat = new RunningEnemyStateDefeat();
      enemyStateDefeat.AnimationName = this.Behavior.EnemyOptions.AnimationNameDefeat;
      enemyStateDefeat.Sound = SoundSourceFactory.CreateSoundSource(this.Behavior.Options.InternalOptions.SoundSourceDefeat);
      enemyStateDefeat.SoundType = SoundType.Sound;
      // The defeat animation plays once and does not loop.
      enemyStateDefeat.AnimationCircled = false;
      this.AddState<RunningEnemyStateDefeat>(enemyStateDefeat);
    }
  }
}
