/*
 * Ends a level and shows its result: once the owning object is enabled, it reads the collected
 * coin count from SharedData and derives a 0–3 star rating from it. It then records best scores
 * and completion in package variables, reports analytics, achievements and a leaderboard score,
 * and plays an animated score screen. UpdateFrame drives this sequence on the first enabled frame,
 * and Load must run first to reset the started flag and create the sounds and the coin counter.
 * SaveScore is not awaited, so the display animation starts while its achievement calls are still
 * running. Touch input through Motion only makes the coin count jump to its end.
 */
namespace StandartBehaviors.Strongmen.Gui
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Moon.Framework;
    using Moon.Framework.Core;
    using Moon.Framework.GameServices;
    using Moon.Framework.Mathematics;
    using Moon.Framework.Objects;
    using Moon.Framework.Objects.Behaviors.States;
    using Moon.Framework.Objects.Models;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Events;
    using Moon.Framework.Objects.Models.Scripting;
    using Moon.Framework.Platform;

    public class GuiScoreBehavior : PrefabBehavior<GuiScoreBehaviorSharedOptios>, IUpdateFrameBehavior, ILoadBehavior, IMotionBehavior
    {
        #region Members

        /// <summary>
        /// Coins collected in this run, copied from SharedData.LevelCoinsCount by CalcScore and
        /// compared with 100 for the perfect achievement.
        /// </summary>
        private int _coinScore;
        /// <summary>
        /// Star0's X scale captured in Load: stars pop in at 1.5 times this value and shrink back
        /// to it, and a value below 0.001 skips every star animation.
        /// </summary>
        private float _originalScale;
        private int _stars;
        /// <summary>
        /// Makes UpdateFrame run the score sequence only once per load; Motion also ignores input
        /// until it is set.
        /// </summary>
        private bool _started;

        private ISoundSource _scoreSound;
        private ISoundSource _starSound;
        private ScoreDisplayer _coinsDisplayer;

        #endregion Members

        /// <summary>
        /// Keeps the best value: the new value is written only when it beats the stored one. A
        /// missing variable, or one that can't be cast to int, counts as 0. For example, stored 40
        /// and new 35 leaves 40, while new 55 writes 55; an equal value is not rewritten.
        /// </summary>
        public void UpdateVariable(string name, int value)
        {
            var variableValue = this.Package.GetVariable(name);
            
            int oldValue = 0;
            if (variableValue != null)
            {
                // A stored value that fails the int cast throws here and is treated as 0 rather
                // than stopping the save.
                try
                {
                    oldValue = (int)variableValue;
                }
                catch (Exception)
                {
                    oldValue = 0;
                }
            }

            if (value > oldValue)
            {
                this.Package.SetVariable(name, value);
            }
        }

        /// <summary>
        /// As async void it can't be awaited, so callers get no signal when it finishes and can't
        /// catch exceptions raised after its first await.
        /// </summary>
        public async void SaveScore()
        {
            // Each key ends with the scene name, so every level keeps its own best coin and star
            // scores.
            this.UpdateVariable("score_coins_" + this.Package.CurrentScene.Name, this._coinScore);
            this.UpdateVariable("score_stars_" + this.Package.CurrentScene.Name, this._stars);
            
            // Unlike the scores, the completion flags are written every time;
            // current_level_compleate holds the name of the last finished level.
            this.Package.SetVariable("level_compleate_" + this.Package.CurrentScene.Name, true);
            this.Package.SetVariable("current_level_compleate", this.Package.CurrentScene.Name);

            // Variables are persisted before any achievement call is awaited, so a slow or failing
            // game service call can't hold back the saved progress.
            this.Package.SaveVariables();
            SharedData.Save(this.Package);

            PlatformFacade.Analytics.Event("LevelCompleate", new System.Collections.Generic.Dictionary<string, string>() 
                                                            { 
                                                                { "LevelName", Package.CurrentScene.Name }
                                                            }, 
                                                            new System.Collections.Generic.Dictionary<string, float>() 
                                                            { 
                                                                { "LevelStars", _stars }, 
                                                                { "LevelCoins", _coinScore } 
                                                            });

            // achivments
            if (this.Package.CurrentScene.Name.ToLower() == "pir5")
            {
                await GameServiceFacade.UnlockAchievement("pirates");
            }

            if (this.Package.CurrentScene.Name.ToLower() == "swamp4")
            {
                await GameServiceFacade.UnlockAchievement("robbers");
            }

            // Sums the stored best coin scores of every level key starting with score_coins_,
            // including the one just updated; each value is cast to int.
            int totalScore = 0;
            foreach (var item in this.Package.Variables.Items)
            {
                if (item.Name.StartsWith("score_coins_"))
                {
                    totalScore += (int)item.Value;
                }
            }

            if (this._coinScore == 100)
            {
                await GameServiceFacade.UnlockAchievement("perfect");
            }

            if (totalScore > 1000)
            {
                await GameServiceFacade.UnlockAchievement("rich");
            }

            // Needs more than one pirate in the level and every one of them killed.
            if (SharedData.LevelPiratesCount > 1 && SharedData.LevelPiratesCount == SharedData.LevelPiratesKilled)
            {
                await GameServiceFacade.UnlockAchievement("cleaner");
            }

            // The leaderboard receives the summed best coins across all levels, not this run's
            // coins.
            await GameServiceFacade.SubmitScore("total_money", totalScore);
        }

        public void CalcScore()
        {
            this._coinScore = (int)SharedData.LevelCoinsCount;
            // Integer division: 0–33 coins give 0 stars, 34–66 give 1, 67–99 give 2 and 100–133
            // give 3; for example 50 * 3 = 150, and 150 / 100 = 1. At 134 coins the result is 4,
            // which matches no case in DisplayScore, so no stars are shown.
            this._stars = this._coinScore * 3 / 100;
        }

        #region DisplayScore

        /// <summary>
        /// The buttons stay hidden until the level name, the coin count-up and every earned star
        /// have played, so the player can't leave mid-animation.
        /// </summary>
        public async Task DisplayScore()
        {
            // hide buttons
            if (this.Options.InternalOptions.Button1 != null)
            {
                this.Options.InternalOptions.Button1.Visible = false;
            }

            if (this.Options.InternalOptions.Button2 != null)
            {
                this.Options.InternalOptions.Button2.Visible = false;
            }

            if (this.Options.InternalOptions.Button3 != null)
            {
                this.Options.InternalOptions.Button3.Visible = false;
            }

            // level name
            if (this.Options.InternalOptions.LevelName != null)
            {
                // The title is read from the package variable named by VariableLevelName and
                // wrapped in centered paragraph markup.
                var levelName = this.Package.Variables.Items.FirstOrDefault(v => v.Name == this.Options.InternalOptions.VariableLevelName);
                if (levelName != null)
                {
                    this.Options.InternalOptions.LevelName.Text = "<p align=\"center\">" + levelName.Value + "</p>";
                    this.Options.InternalOptions.LevelName.RiseChanged();
                }
            }

            // start sound
            if (_scoreSound != null)
            {
                _scoreSound.Play(true);
            }

            // coins
            if (this._coinsDisplayer != null)
            {
                // Awaits the state returned by Start, so the next step runs only once the counter
                // reaches its target or a touch forces it there.
                await this._coinsDisplayer.Start(this.Scene, this._coinScore, this.Options.InternalOptions.CoinsAnimationVelocity);
            }



            // finish sound
            if (_scoreSound != null)
            {
                _scoreSound.Play(false);
            }


            
            // stars

            VisualObject[] stars = new VisualObject[0];

            // A star count outside 0–3 matches no case and leaves the array empty.
            switch (this._stars)
            {
                case 0:
                    stars = new VisualObject[0];
                    break;
                case 1:
                    stars = new[] { this.Options.InternalOptions.Star0 };
                    break;
                case 2:
                    stars = new[] { this.Options.InternalOptions.Star0, this.Options.InternalOptions.Star1 };
                    break;
                case 3:
                    stars = new[] { this.Options.InternalOptions.Star0, this.Options.InternalOptions.Star1, this.Options.InternalOptions.Star2 };
                    break;
            }

            foreach (var star in stars)
            {
                // Each star starts at 1.5 times its resting scale and fully transparent, then
                // shrinks back while it fades in; only the scale animation is awaited, so each
                // star finishes before the next one begins.
                if (star != null && this._originalScale >= 0.001f)
                {
                    star.Visible = true;
                    star.ScaleX = this._originalScale * 1.5f;
                    star.ScaleY = this._originalScale * 1.5f;
                    star.ScaleZ = this._originalScale * 1.5f;
                    star.ColorA = 0f;
                    star.ScaleAnimation.SetScale(new Vector(this._originalScale, this._originalScale, this._originalScale), this.Options.InternalOptions.StarsAnimationTime);
                    star.AlphaAnimation.SetAlpha(1f, 0.15f);
                    star.AlphaAnimation.StartAsync();
                    
                    if (_starSound != null)
                    {
                        _starSound.Play(false);
                    }

                    await star.ScaleAnimation.StartAsync();
                }
            }

            // show buttons
            if (this.Options.InternalOptions.Button1 != null)
            {
                this.Options.InternalOptions.Button1.Visible = true;
            }

            if (this.Options.InternalOptions.Button2 != null)
            {
                this.Options.InternalOptions.Button2.Visible = true;
            }

            if (this.Options.InternalOptions.Button3 != null)
            {
                this.Options.InternalOptions.Button3.Visible = true;
            }
        }

        #endregion DisplayScore

        /// <summary>
        /// _started is set before the first await, so frames that arrive while OnStart is still
        /// running can't start the sequence a second time. The stars are hidden before scoring so
        /// that only the earned ones reappear.
        /// </summary>
        public async void UpdateFrame()
        {
            if (this.Sender.Enabled && !this._started)
            {
                this._started = true;

                if (this.Options.InternalOptions.OnStart != null)
                {
                    await this.Options.InternalOptions.OnStart.Rise(this.Sender);
                }

                this.Options.InternalOptions.Star0.Visible = false;
                this.Options.InternalOptions.Star1.Visible = false;
                this.Options.InternalOptions.Star2.Visible = false;

                this.CalcScore();
                // Not awaited, so saving and the achievement calls run alongside the display
                // animation.
                this.SaveScore();
                await this.DisplayScore();
            }
        }

        #region ILoadBehavior Members

        /// <summary>
        /// Must run before UpdateFrame and Motion, which use the sounds, the resting scale and the
        /// coin counter set up here; the counter has no unit suffix.
        /// </summary>
        public void Load(LoadArgs e)
        {
            this._started = false;
            
            this.Options.InternalOptions.CoinText.Text = "";
            this.Options.InternalOptions.CoinText.RiseChanged();
            
            this._originalScale = this.Options.InternalOptions.Star0.ScaleX;

            this._scoreSound = SoundSourceFactory.CreateSoundSource(this.Options.InternalOptions.SoundFillScore);
            this._starSound = SoundSourceFactory.CreateSoundSource(this.Options.InternalOptions.SoundStar);

            this._coinsDisplayer = new ScoreDisplayerInt(this.Options.InternalOptions.CoinText, "");
        }

        #endregion ILoadBehavior Members

        #region IMotionBehavior Members

        public void Motion(MotionArgs e)
        {
            if (!this._started)
            {
                return;
            }

            if (e.MotionInfo.Type == MotionType.Touch)
            {
                // The counter shows its final value on its next update; Load creates a new
                // displayer, so the flag starts cleared on the next run.
                this._coinsDisplayer.ForceFinish = true;
            }
        }

        #endregion IMotionBehavior Members
    }
}
