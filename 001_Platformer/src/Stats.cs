/*
 * Holds the player's lifetime statistics: play time, four capped counters, the furthest percentage
 * reached, the current award title and course completion flags. setElapsed adds play time measured
 * from PreloadLevel.StartTime, and decideAwardTitle turns the counters and flags into a title
 * number. SaveStats writes the fields to the EasyStorage save device as twelve text lines, and
 * LoadStats reads them back in the same order, so the two lists must change together.
 */
using System;
using EasyStorage;

namespace Platformer
{
    public class Stats
    {
        private DateTime now;
        /// <summary>
        /// Total play time, grown by setElapsed and replaced by LoadStats.
        /// </summary>
        private TimeSpan elapsed;
        //4 of ints we care about
        private int jumps;
        private int distance;
        private int deaths;
        private int stars;

        //furthest in a level
        private int furthest;

        //top title
        private int awardTitle;

        //if it has collected all the stars
        private bool allStarsCollected;

        //if it's completed the game
        private bool hasCompletedGame;
        //if it's completed the basics course
        private bool hasCompletedBasics;
        //if it's completed the switching palcess course
        private bool hasCompletedSwitching;
        //if it's completed the speed course
        private bool hasCompletedSpeed;

        /// <summary>
        /// Rebuilds from hours, minutes and seconds only, dropping days and fractions; 1 day
        /// 2:03:04.5 returns 2:03:04.
        /// </summary>
        public TimeSpan Elapsed {
            get {
                return new TimeSpan(elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
            }
        }

        /// <summary>
        /// Adds the time since PreloadLevel.StartTime and then resets that start, so the next call
        /// counts only the new span and no time is counted twice.
        /// </summary>
        public void setElapsed() {
            now = DateTime.Now;
            elapsed = elapsed + now.Subtract(PreloadLevel.StartTime);
            PreloadLevel.StartTime = DateTime.Now;
        }

        /// <summary>
        /// Cap for the four counters, nine digits and below int.MaxValue.
        /// </summary>
        private readonly int MAX_INT = 999999999;
        /// <summary>
        /// Thresholds that decideAwardTitle compares against.
        /// </summary>
        private readonly int MEDAL_DISTANCE = 10000000;
        private readonly int MEDAL_BOLTS = 10000;
        private readonly int MEDAL_DEATHS = 1000;
        private readonly int MEDAL_JUMPS = 10000;
        private readonly TimeSpan MEDAL_TIME = new TimeSpan(10, 0, 0);

        /// <summary>
        /// Values above MAX_INT are stored as MAX_INT; any other value, negatives included, is
        /// stored as given.
        /// </summary>
        public int Jumps {
            get { return jumps; }
            set {
                if (value > MAX_INT) {
                    jumps = MAX_INT;
                } else {
                    jumps = value;
                }
            }
        }

        /// <summary>
        /// Same cap as Jumps.
        /// </summary>
        public int Distance {
            get { return distance; }
            set {
                if (value > MAX_INT) {
                    distance = MAX_INT;
                } else {
                    distance = value;
                }
            }
        }

        public int Deaths {
            get { return deaths; }
            set {
                if (value > MAX_INT) {
                    deaths = MAX_INT;
                } else {
                    deaths = value;
                }
            }
        }

        public int Stars {
            get { return stars; }
            set {
                if (value > MAX_INT) {
                    stars = MAX_INT;
                } else {
                    stars = value;
                }
            }
        }

        /// <summary>
        /// A percentage, so values above 100 are stored as 100.
        /// </summary>
        public int Furthest {
            get { return furthest; }
            set {
                if (value > 100) {
                    furthest = 100;
                } else {
                    furthest = value;
                }
            }
        }

        /// <summary>
        /// Read-only; it changes only through decideAwardTitle or LoadStats.
        /// </summary>
        public int AwardTitle {
            get { return awardTitle; }            
        }

        /// <summary>
        /// Tries titles from 1 to 10 in order; title k matches only if its condition holds and
        /// awardTitle is already k or larger, and when nothing matches the result is 11. A fresh
        /// Stats has awardTitle 0, so the first call gives 11; a later call with furthest 40 and no
        /// other condition met then gives 9.
        /// </summary>
        public void decideAwardTitle() {
            if (furthest >= 100 && allStarsCollected && (awardTitle >= 1)) {
                awardTitle = 1;
            } else if (furthest >= 100 && (awardTitle >= 2)) {
                awardTitle = 2;
            } else if (elapsed >= MEDAL_TIME && (awardTitle >= 3)) {
                awardTitle = 3;
            } else if (distance >= MEDAL_DISTANCE && (awardTitle >= 4)) {
                awardTitle = 4;
            } else if (furthest >= 66 && (awardTitle >= 5)) {
                awardTitle = 5;
            } else if (stars >= MEDAL_BOLTS && (awardTitle >= 6)) {
                awardTitle = 6;
            } else if (jumps >= MEDAL_JUMPS && (awardTitle >= 7)) {
                awardTitle = 7;
            } else if (deaths >= MEDAL_DEATHS && (awardTitle >= 8)) {
                awardTitle = 8;
            } else if (furthest >= 33  && (awardTitle >= 9)) {
                awardTitle = 9;
            } else if (furthest >= 15 && (awardTitle >= 10)) {
                awardTitle = 10;
            } else {
                awardTitle = 11;
            }
        }

        /// <summary>
        /// Defaults to true and is not among the values SaveStats writes, so every new Stats starts
        /// with sound on.
        /// </summary>
        private bool sound = true;

        public bool Sound {
            get { return sound; }
            set { sound = value; }
        }

        public bool AllStarsCollected {
            get { return allStarsCollected; }
            set { allStarsCollected = value; }
        }

        public bool HasCompletedGame {
            get { return hasCompletedGame; }
            set {hasCompletedGame = value;}
        }

        public bool HasCompletedBasics
        {
            get { return hasCompletedBasics; }
            set { hasCompletedBasics = value; }
        }

        public bool HasCompletedSwitching
        {
            get { return hasCompletedSwitching; }
            set { hasCompletedSwitching = value; }
        }

        public bool HasCompletedSpeed
        {
            get { return hasCompletedSpeed; }
            set { hasCompletedSpeed = value; }
        }

        /// <summary>
        /// Raises the record only, and writes the field directly, so the 100 cap of Furthest does
        /// not apply here.
        /// </summary>
        public void updateFurthest(int percent) {
            if (percent > furthest) {
                furthest = percent;
            }
        }

        /// <summary>
        /// Does nothing if no save file exists. Values are assigned to the fields directly, so the
        /// setter caps are not applied; a missing line makes ReadLine return null and the Parse
        /// call throw, and malformed text throws FormatException.
        /// </summary>
        public void LoadStats()
        {
            if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_options))
            {
                FileAction loadAction = new FileAction((System.IO.Stream stream) =>
                    {
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream)) {
                            // Reads the text that WriteLine produced from the TimeSpan, for
                            // example 1.02:03:04.5000000.
                            elapsed = TimeSpan.Parse(reader.ReadLine());
                            jumps = int.Parse(reader.ReadLine());
                            distance = int.Parse(reader.ReadLine());
                            deaths = int.Parse(reader.ReadLine());
                            stars = int.Parse(reader.ReadLine());
                            furthest = int.Parse(reader.ReadLine());
                            awardTitle = int.Parse(reader.ReadLine());
                            allStarsCollected = Boolean.Parse(reader.ReadLine());
                            hasCompletedGame = Boolean.Parse(reader.ReadLine());
                            hasCompletedBasics = Boolean.Parse(reader.ReadLine());
                            hasCompletedSwitching = Boolean.Parse(reader.ReadLine());
                            hasCompletedSpeed = Boolean.Parse(reader.ReadLine());
                        }            
                    }
                );

                Global.SaveDevice.Load(Global.containerName, Global.fileName_options, loadAction);
            }
        }

        /// <summary>
        /// Nothing is written when the device is not ready.
        /// </summary>
        public void SaveStats()
        {
            if (Global.SaveDevice.IsReady)
            {
                // The lambda reads the fields when the action runs, not when SaveStats is called.
                FileAction saveAction = new FileAction((System.IO.Stream stream) => 
                {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream)) {
                        // Line order must match LoadStats; the booleans are written as True or
                        // False, which Boolean.Parse accepts.
                        writer.WriteLine(elapsed);
                        writer.WriteLine(jumps);
                        writer.WriteLine(distance);
                        writer.WriteLine(deaths);
                        writer.WriteLine(stars);
                        writer.WriteLine(furthest);
                        writer.WriteLine(awardTitle);
                        writer.WriteLine(allStarsCollected);
                        writer.WriteLine(hasCompletedGame);
                        writer.WriteLine(hasCompletedBasics);
                        writer.WriteLine(hasCompletedSwitching);
                        writer.WriteLine(hasCompletedSpeed);
                    }
                });
                Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_options, saveAction);            
            }
        }
    }
}
