/*
 * Runs the turn logic of a day-simulation game through one shared instance. It picks questions
 * from the loaded config, applies the point deltas of the chosen answer to Stat.Shared, and
 * advances a step counter that drives place switches, pocket-money refills and periodic info-sec
 * question chains. A caller asks HasAnyEvent before ShowAnyEvent, which reads whichever queued
 * reaction, limiter or random event that check stored. Questions flow through GetQuestion, or
 * HasInfoSec and GetIsQuestion, then into AnswerClicked, which undoes the random Yes/No swap and
 * dispatches to the matching handler. Missions, payoffs and endings compare current stat values
 * against thresholds and ranges held in the config.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using OneDay.Helpers;
using OneDay.Model;
using Moon;

namespace OneDay.Container
{
    public sealed class OneDayData
    {
        #region - Singleton -

        /// <summary>
        /// Creates the instance on first access, so the first read also runs the constructor's
        /// config load.
        /// </summary>
        public static OneDayData Shared
        {
            get
            {
                return _instance ?? (_instance = new OneDayData());
            }
        }

        #endregion

        #region - Public properties -

        /// <summary>
        /// Turn counter starting at 1. UpdateStep increments it, and its multiples of 5, 8 and 9
        /// trigger place switches, money refills and info-sec chains.
        /// </summary>
        public int Step
        {
            get;
            set;
        } = 1;

        public ConfigDataModel DataModel
        {
            get
            {
                return _dataModel;
            }
        }

        /// <summary>
        /// Holds keys of questions already asked. It is shared by simple questions and info-sec
        /// chain keys, so one list keeps both from repeating, and Reset clears it.
        /// </summary>
        public List<string> UsedQuesions
        {
            get;
            private set;
        }

        /// <summary>
        /// Written by UpdateStep after each simple answer. It is null on most steps and holds a
        /// text on every 8th step.
        /// </summary>
        public string DailyMessage
        {
            get;
            set;
        } = null;
        public MissionContainer CurrentMission
        {
            get;
            private set;
        }

        public SimpleAction CurrentAction
        {
            get;
            set;
        }

        public InfosecAction CurrentIsAction
        {
            get;
            set;
        }

        #endregion

        #region - Private fields -

        private static OneDayData _instance;
        /// <summary>
        /// True while the player is at school. It selects the question pool and the place that
        /// events and reactions must match.
        /// </summary>
        private bool _isSchool = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConfigDataModel _dataModel;
        private LimiterModel _limiter;
        private ReactionModel _reaction;
        private EventModel _event;
        private PayoffModel _currentPayoff;

        /// <summary>
        /// Set by GetQuestion and GetIsQuestion when the answer labels are swapped. AnswerClicked
        /// reads it to map the pressed button back to the logical answer.
        /// </summary>
        private bool _invertYesNo = false;
        /// <summary>
        /// Logical answer of the last click, where true means the question's YesAnswer. The
        /// handlers and GetInfoSecHelper read it.
        /// </summary>
        private bool _answer = false;
        private Random _random = new Random();

        /// <summary>
        /// Holds reactions triggered by earlier answers, fired in order. Only the head is checked,
        /// so a head tied to the other place blocks later ones until the place switches.
        /// </summary>
        private Queue<ReactionModel> _reactions = new Queue<ReactionModel>();

        /// <summary>
        /// Counts HasRandomEvent calls since the last random event fired.
        /// </summary>
        private int _eventCounter = 0;
        private int _currentMissionIndex = 0;

        #endregion

        private OneDayData()
        {
            UsedQuesions = new List<string>();
            // Loads the config once here. Every pool, mission, ending and payoff read later comes
            // from it.
            _dataModel = ConfigDataLoader.Load();
        }

        #region - Main -

        /// <summary>
        /// Dequeues the head reaction into _reaction only when its Place equals the current place.
        /// Otherwise the queue is left untouched.
        /// </summary>
        private bool HasReaction()
        {
            if (_reactions.Count > 0)
            {
                var first = _reactions.FirstOrDefault();
                if (first.Place != GetCurrentPlace()) return false;
                _reaction = _reactions.Dequeue();
                return true;
            }

            return false;
        }

		/// <summary>
		/// Collects every fraction whose stat is at most 4 or at least 16, picks one at random,
		/// then picks a random limiter whose Fraction and MIN/MAX kind match. Example: Friends 3
		/// and Studies 17 give two candidates; if Studies is drawn, val 17 selects limiters marked
		/// "MAX".
		/// </summary>
		private bool HasLimit()
        {
            var d = new Dictionary<string, int>();
            if (Stat.Shared.CurrentParams.Friends <= 4 || Stat.Shared.CurrentParams.Friends >= 16) d.Add("Друзья", Stat.Shared.CurrentParams.Friends);
            if (Stat.Shared.CurrentParams.Partner <= 4 || Stat.Shared.CurrentParams.Partner >= 16) d.Add("Партнер", Stat.Shared.CurrentParams.Partner);
            if (Stat.Shared.CurrentParams.Parents <= 4 || Stat.Shared.CurrentParams.Parents >= 16) d.Add("Родители", Stat.Shared.CurrentParams.Parents);
            if (Stat.Shared.CurrentParams.ClassMates <= 4 || Stat.Shared.CurrentParams.ClassMates >= 16) d.Add("Одноклассники", Stat.Shared.CurrentParams.ClassMates);
            if (Stat.Shared.CurrentParams.Studies <= 4 || Stat.Shared.CurrentParams.Studies >= 16) d.Add("Учеба", Stat.Shared.CurrentParams.Studies);
            if (!d.Any()) return false;
            var frKey = RandomHelper.GetRandomElement(d.Keys.ToList());
            var val = d[frKey];
            var limit = val <= 4 ? "MIN" : "MAX";
            var limiters = DataModel.Limiters.Where(l => l.Fraction == frKey && l.Limiter == limit).ToList();
            // A drawn fraction with no matching limiter yields false, even if another candidate
            // fraction had one.
            if (!limiters.Any()) return false;

            _limiter = RandomHelper.GetRandomElement(limiters);
            return true;
        }

        /// <summary>
        /// Fires at most once every three calls. The counter must reach 3, then a coin flip
        /// decides; on success a random event for the current place is stored and the counter
        /// resets. A failed flip keeps the counter, so the next call flips again.
        /// </summary>
        private bool HasRandomEvent()
        {
            _eventCounter++;
            if (_eventCounter < 3) return false;
            if (_random.Next(0, 2) == 0) return false; 

            var events = DataModel.Events.Where(v => v.Place == GetCurrentPlace()).ToList();
            _event = RandomHelper.GetRandomElement(events);
            _eventCounter = 0;
            return true;
        }

        private string GetCurrentPlace()
        {
            // These strings must equal the Place values of events and reactions in the config.
            return _isSchool ? "School" : "Home";
        }

        /// <summary>
        /// Checks in priority order: reaction, then limiter, then random event. The first success
        /// stores its item and skips the rest, so the event counter only advances when the first
        /// two fail.
        /// </summary>
        public bool HasAnyEvent()
        {
            if (HasReaction()) return true;
            if (HasLimit()) return true;
            if (HasRandomEvent()) return true;
            return false;
        }

        /// <summary>
        /// Reports the item stored by HasAnyEvent in the same priority, applies its points and
        /// clears it. Both outputs are null when nothing is stored.
        /// </summary>
        public void ShowAnyEvent(out string fraction, out string phrase)
        {
            if (_reaction != null)
            {
                ShowReaction(out fraction, out phrase);
            }
            else
            if (_limiter != null)
            {
                ShowLimit(out fraction, out phrase);
            }
            else if (_event != null)
            {
                ShowEvent(out fraction, out phrase);
            }
            else
            {
                fraction = null;
                phrase = null;
            }
        }

        /// <summary>
        /// Events always apply their Yes-side points, since the player gives no answer; reactions
        /// and limiters below do the same.
        /// </summary>
        private void ShowEvent(out string fraction, out string phrase)
        {
            fraction = _event.Fraction;
            phrase = _event.Question;
            UpdatePoints(true, _event);
            _event = null;
        }

        private void ShowReaction(out string fraction, out string phrase)
        {
            fraction = _reaction.Fraction;
            phrase = _reaction.Question;
            UpdatePoints(true, _reaction);
            _reaction = null;
        }

        private void ShowLimit(out string fraction, out string phrase)
        {
            fraction = _limiter.Fraction;
            phrase = _limiter.Question;
            UpdatePoints(true, _limiter);
            _limiter = null;
        }

        /// <summary>
        /// Wraps the mission at _currentMissionIndex in a fresh container with no confirmed steps.
        /// CurrentMission stays null until Reset or a completion calls this.
        /// </summary>
        private void SetMission()
        {
            CurrentMission = new MissionContainer()
            {
                Mission = DataModel.Missions[_currentMissionIndex],
                StepsConfirmed = 0
            };
        }
        /// <summary>
        /// Each non-empty condition is a "low,high" pair. Failing any one resets StepsConfirmed to
        /// 1 and returns false. Once all pass, StepsConfirmed grows and must exceed StepsCondition:
        /// with "2", a fresh mission completes on its third passing call, or on the second passing
        /// call after a failure. Completion writes the mission's stats as absolute values and moves
        /// to the next mission.
        /// </summary>
        public bool CheckMissionCompletion()
        {
            var m = CurrentMission.Mission;
            if (!string.IsNullOrWhiteSpace(m.MoneyCondition))
            {
                var conditions = m.MoneyCondition.Split(',');
                // Money must lie strictly inside the bounds, while the other stats are checked
                // inclusively. Example: "100,500" fails at 100 or 500 and passes from 101 to 499.
                if (Stat.Shared.CurrentParams.Money <= int.Parse(conditions[0]) || Stat.Shared.CurrentParams.Money >= int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(m.StudiesCondition))
            {
                var conditions = m.StudiesCondition.Split(',');
                if (Stat.Shared.CurrentParams.Studies < int.Parse(conditions[0]) || Stat.Shared.CurrentParams.Studies > int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(m.FriendsCondition))
            {
                var conditions = m.FriendsCondition.Split(',');
                if (Stat.Shared.CurrentParams.Friends < int.Parse(conditions[0]) || Stat.Shared.CurrentParams.Friends > int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(m.ParentsCondition))
            {
                var conditions = m.ParentsCondition.Split(',');
                if (Stat.Shared.CurrentParams.Parents < int.Parse(conditions[0]) || Stat.Shared.CurrentParams.Parents > int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(m.PartnerCondition))
            {
                var conditions = m.PartnerCondition.Split(',');
                if (Stat.Shared.CurrentParams.Partner < int.Parse(conditions[0]) || Stat.Shared.CurrentParams.Partner > int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }
            if (!string.IsNullOrWhiteSpace(m.ClassmatesCondition))
            {
                var conditions = m.ClassmatesCondition.Split(',');
                if (Stat.Shared.CurrentParams.ClassMates < int.Parse(conditions[0]) || Stat.Shared.CurrentParams.ClassMates > int.Parse(conditions[1]))
                {
                    CurrentMission.StepsConfirmed = 1;
                    return false;
                }
            }

            CurrentMission.StepsConfirmed++;
            if (!string.IsNullOrWhiteSpace(m.StepsCondition))
            {
                if (CurrentMission.StepsConfirmed <= int.Parse(m.StepsCondition)) return false;
            }
            SetPoints(CurrentMission.Mission);
            // The index stops at the last mission, so after that SetMission restarts the same
            // mission.
            if (_currentMissionIndex < DataModel.Missions.Count() - 1) _currentMissionIndex++;
            SetMission();
            return true;
        }

        #endregion

        #region - Questions -

		/// <summary>
		/// Draws a random unused question of CurrentAction's fraction from the school or day pool;
		/// CurrentAction must be set first. When every question of that fraction is used, their
		/// keys are removed from UsedQuesions and the whole fraction becomes usable again. The
		/// labels may then be swapped, and each gets the money change of its logical answer
		/// appended in parentheses.
		/// </summary>
		public void GetQuestion(out string phrase, out string fraction, out string yes, out string no)
        {
            var qs = _isSchool ? DataModel.QSchool : DataModel.QDay;
            var usable = qs.Where(qu => qu.Fraction == CurrentAction.Fraction && !UsedQuesions.Contains(qu.Key)).ToList();
            if (!usable.Any())
            {
                var res = qs.Where(qu => qu.Fraction == CurrentAction.Fraction).ToList();
                foreach (var q in res) UsedQuesions.Remove(q.Key);
                usable = res;
            }

            CurrentAction.Question = RandomHelper.GetRandomElement<QuestionModel>(usable);
            UsedQuesions.Add(CurrentAction.Question.Key);
            phrase = CurrentAction.Question.Question;
            fraction = CurrentAction.Question.Fraction;
            // Coin flip: when true, the Yes button shows NoAnswer, and AnswerClicked undoes this.
            _invertYesNo = _random.Next(0, 2) != 0;
            yes = _invertYesNo ? CurrentAction.Question.NoAnswer : CurrentAction.Question.YesAnswer;
            no = _invertYesNo ? CurrentAction.Question.YesAnswer : CurrentAction.Question.NoAnswer;

            // The amount is drawn by GetPoints here. If the Money field lists several comma
            // options, UpdatePoints draws again when the answer is applied.
            var pYes = GetPoints(true, CurrentAction.Question.Money);
            if (pYes != 0)
            {
                // pYes belongs to the logical Yes answer, so when swapped it goes on the no label,
                // which now shows YesAnswer.
                if (_invertYesNo) no += $"({pYes})";
                else yes += $"({pYes})";
            }

            var pNo = GetPoints(false, CurrentAction.Question.Money);
            if (pNo != 0)
            {
                if (_invertYesNo) yes += $"({pNo})";
                else no += $"({pNo})";
            }
        }

        /// <summary>
        /// Applies the logical answer's points, then queues a reaction. Reaction is "yesId;noId",
        /// or a single id used only for Yes. Example: "r1;r2" with a No answer queues r2, while
        /// "r1" with No searches for an empty id. Finally it advances the step, which may switch
        /// place and set DailyMessage.
        /// </summary>
        private void HandleSimpleAnswer()
        {
            
            UpdatePoints(_answer, CurrentAction.Question);

            if (!string.IsNullOrWhiteSpace(CurrentAction.Question.Reaction))
            {
                var reactionId = "";
                var values = CurrentAction.Question.Reaction.Split(';');
                if (values.Count() > 1)
                    reactionId = _answer ? values[0] : values[1];
                else reactionId = _answer ? values[0] : "";
                var reaction = DataModel.Reactions.FirstOrDefault(r => r.Id == reactionId);
                if (reaction != null) _reactions.Enqueue(reaction);
            }
            UpdateStep();
            
        }

        #endregion

        #region - Info Sec -

        /// <summary>
        /// Reads CurrentIsAction, which HasInfoSec sets.
        /// </summary>
        public string GetISIntro()
        {
            return CurrentIsAction.Question.Message;
        }

        /// <summary>
        /// Works only on steps divisible by 9. An active chain returns true while it HasNext and is
        /// dropped once it ends; otherwise a random unused chain key is recorded and its chain is
        /// started at index 0. Info-sec answers never advance Step, so the step stays on the
        /// multiple of 9 while a chain runs.
        /// </summary>
        public bool HasInfoSec()
        {
            if (Step != 0 && Step % 9 == 0)
            {
                if (CurrentIsAction != null)
                {
                    if (CurrentIsAction.HasNext) return true;
                    CurrentIsAction = null;
                    return false;
                }
                else
                {
                    var f = RandomHelper.GetRandomElement(DataModel.IsQuestions.Keys.Where(k => !UsedQuesions.Contains(k)).ToList());
                    // A null key means no chain is started.
                    if (f == null) return false;
                    UsedQuesions.Add(f);

                    CurrentIsAction = new InfosecAction()
                    {
                        Index = 0,
                        Questions = DataModel.IsQuestions[f]
                    };
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns helper text for the logical answer just given, or an empty string when the
        /// question has none.
        /// </summary>
        public string GetInfoSecHelper()
        {
            var s = _answer ? CurrentIsAction.Question.YesHelper : CurrentIsAction.Question.NoHelper;
            return s ?? string.Empty;
        }

        /// <summary>
        /// Reads the current chain question and swaps the labels at random like GetQuestion, but
        /// adds no point hints.
        /// </summary>
        public void GetIsQuestion(out string phrase, out string who, out string where, out string yes, out string no)
        {
            var q = CurrentIsAction.Question;
            phrase = q.Question;
            who = q.WhoWrites;
            where = q.Where;
            _invertYesNo = _random.Next(0, 2) != 0;
            yes = _invertYesNo ? q.NoAnswer : q.YesAnswer;
            no = _invertYesNo ? q.YesAnswer : q.NoAnswer;
        }

        /// <summary>
        /// Moves to the next question while the chain has one. Only the answer to the last question
        /// applies points, and the step never advances here.
        /// </summary>
        private void HandleInfoSecAnswer()
        {
            if (CurrentIsAction.HasNext)
            {
                CurrentIsAction.Index++;
            }
            else UpdatePoints(_answer, CurrentIsAction.Question);

        }

        #endregion

        #region - Stats Updates -

        /// <summary>
        /// A field is "yesOptions;noOptions", each a comma list of integers, or one list used for
        /// both answers. One option is chosen at random and parsed. Example: "2,3;-1" gives 2 or 3
        /// for Yes and -1 for No; "5" gives 5 either way; an empty field gives 0.
        /// </summary>
        private int GetPoints(bool yes, string pointsString)
        {
            if (string.IsNullOrWhiteSpace(pointsString)) return 0;
            var values = pointsString.Split(';');
            string[] sel;
            if (values.Length == 1) sel = values[0].Split(',');
            else
            {
                var index = yes ? 0 : 1;
                sel = values[index].Split(',');
            }
            var res = RandomHelper.GetRandomElement<string>(sel);
            return int.Parse(res);
        }

        /// <summary>
        /// Sets stats to absolute values from the Yes side of each field and zeroes that stat's
        /// delta. A zero or empty field leaves the stat unchanged, so this cannot set a stat to 0.
        /// </summary>
        private void SetPoints(IStats s)
        {
            var res = GetPoints(true, s.Studies);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.Studies = res;
                Stat.Shared.CurrentDelta.Studies = 0;
            }
            res = GetPoints(true, s.Classmates);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.ClassMates = res;
                Stat.Shared.CurrentDelta.ClassMates = 0;
            }
            res = GetPoints(true, s.Parents);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.Parents = res;
                Stat.Shared.CurrentDelta.Parents = 0;
            }
            res = GetPoints(true, s.Partner);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.Partner = res;
                Stat.Shared.CurrentDelta.Partner = 0;
            }
            res = GetPoints(true, s.Friends);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.Friends = res;
                Stat.Shared.CurrentDelta.Friends = 0;
            }
            res = GetPoints(true, s.Money);
            if (res != 0)
            {
                Stat.Shared.CurrentParams.Money = res;
                Stat.Shared.CurrentDelta.Money = 0;
            }
        }

        /// <summary>
        /// Builds one delta from the chosen side of every field, with empty fields giving 0, and
        /// passes it to Stat.Shared.Update in a single call.
        /// </summary>
        private void UpdatePoints(bool yes, IStats s)
        {
            StatParams delta = new StatParams();
            delta.Studies = GetPoints(yes, s.Studies);
            delta.ClassMates = GetPoints(yes, s.Classmates);
            delta.Friends = GetPoints(yes, s.Friends);
            delta.Parents = GetPoints(yes, s.Parents);
            delta.Partner = GetPoints(yes, s.Partner);
            delta.Money = GetPoints(yes, s.Money);
            Stat.Shared.Update(delta);
        }

        /// <summary>
        /// Undoes the label swap so that true always means YesAnswer. It then routes to the
        /// info-sec handler when a chain is active, otherwise to the simple handler. With neither
        /// set, only _answer changes.
        /// </summary>
        public void AnswerClicked(bool yesButton)
        {
            _answer = _invertYesNo ? !yesButton : yesButton;
            if (CurrentIsAction != null)
                HandleInfoSecAnswer();
            else if (CurrentAction != null)
                HandleSimpleAnswer();
        }

        #endregion

        #region - Monetary operations -

        /// <summary>
        /// Called only when the player arrives home.
        /// </summary>
        private void DailyMoneyCharge()
        {
            Stat.Shared.Update(new StatParams() { Money = -100 });
        }

        #endregion

        #region - Step handlers -


        private void UpdateStep()
        {
            Step++;
            PlaceSwitchRoutine();
            DailyMessage = MoneyRefillRoutine();
        }

        /// <summary>
        /// Toggles between school and home on every 5th step. The charge applies only on arriving
        /// home, so once per 10 steps: home at 5, school at 10, home again at 15.
        /// </summary>
        private void PlaceSwitchRoutine()
        {
            if (Step != 0 && Step % 5 == 0)
            {
                _isSchool = !_isSchool;
                if (!_isSchool) DailyMoneyCharge();
            }
        }

        /// <summary>
        /// Runs on every 8th step. Parents at 12 or more give 200, or 300 if Studies is also 12 or
        /// more. Below 12, nothing is added and a refusal text is returned. Other steps return
        /// null.
        /// </summary>
        private string MoneyRefillRoutine()
        {
            if (Step != 0 && Step % 8 == 0)
            {
                if (Stat.Shared.CurrentParams.Parents >= 12)
                {
                    int toAdd = 200;
                    if (Stat.Shared.CurrentParams.Studies >= 12)
                    {
                        toAdd = 300;
                        Stat.Shared.Update(new StatParams() { Money = toAdd });
                        return $"Родители довольны успеваемостью и дали больше денег на карманные расходы ({toAdd})";
                    }
                    else
                    {
                        Stat.Shared.Update(new StatParams() { Money = toAdd });
                        return $"Родители дали денег на карманные расходы ({toAdd})";
                    }
                }
                else
                {
                    return "Родители недовольны вашим поведением. Вас лишили денег на карманные расходы.";
                }
            }
            return null;
        }

        #endregion

        #region - Stat managment -

        /// <summary>
        /// Picks the ending for the first stat at 0 or below, or at 20 or above, checking Friends,
        /// Studies, Parents, Partner and ClassMates in that order. Negative money overrides any of
        /// them. Returns an empty string when nothing is out of range.
        /// </summary>
        public string GetFailedMessage()
        {
            String res = "";
            if (Stat.Shared.CurrentParams.Friends <= 0)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Друзья").Min;
            }
            else if (Stat.Shared.CurrentParams.Friends >= 20)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Друзья").Max;
            }
            else if (Stat.Shared.CurrentParams.Studies <= 0)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Учеба").Min;
            }
            else if (Stat.Shared.CurrentParams.Studies >= 20)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Учеба").Max;
            }
            else if (Stat.Shared.CurrentParams.Parents <= 0)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Родители").Min;
            }
            else if (Stat.Shared.CurrentParams.Parents >= 20)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Родители").Max;
            }
            else if (Stat.Shared.CurrentParams.Partner <= 0)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Партнер").Min;
            }
            else if (Stat.Shared.CurrentParams.Partner >= 20)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Партнер").Max;
            }
            else if (Stat.Shared.CurrentParams.ClassMates <= 0)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Одноклассники").Min;
            }
            else if (Stat.Shared.CurrentParams.ClassMates >= 20)
            {
                res = DataModel.Endings.FirstOrDefault(e => e.Fraction == "Одноклассники").Max;
            }
            if (Stat.Shared.CurrentParams.Money < 0)
            {
                res = "Вы банкрот!";
            }

            return res;
        }

        /// <summary>
        /// Restores the starting stats, counters, queues and flags and loads the first mission. It
        /// must run before CheckMissionCompletion, which reads CurrentMission.
        /// </summary>
        public void Reset()
        {
            Stat.Shared.Reset();
            Step = 1;
            _eventCounter = 0;
            _isSchool = true;
            CurrentIsAction = null;
            CurrentAction = null;
            _currentPayoff = null;
            _reactions.Clear();
            _reaction = null;
            _limiter = null;
            _event = null;
            UsedQuesions.Clear();
            _currentMissionIndex = 0;
            SetMission();
        }

        /// <summary>
        /// Reports which stats the current question touches, preferring the info-sec question over
        /// the simple one. All outputs are false when neither exists.
        /// </summary>
        public void GetAffectedFractions(out bool friends, out bool parents, out bool partner, out bool classmates, out bool studies, out bool money)
        {
            IStats p = CurrentIsAction?.Question;
            if (p == null) p = CurrentAction?.Question;
            friends = false;
            parents = false;
            partner = false;
            classmates = false;
            studies = false;
            money = false;
            if (p == null) return;
            if (!string.IsNullOrWhiteSpace(p.Friends)) friends = true;
            if (!string.IsNullOrWhiteSpace(p.Parents)) parents = true;
            if (!string.IsNullOrWhiteSpace(p.Partner)) partner = true;
            if (!string.IsNullOrWhiteSpace(p.Studies)) studies = true;
            if (!string.IsNullOrWhiteSpace(p.Classmates)) classmates = true;
            if (!string.IsNullOrWhiteSpace(p.Money)) money = true;
        }

        /// <summary>
        /// Finds the first fraction at 0 or below, in the order Friends, Parents, Partner,
        /// ClassMates, Studies, and stores its payoff entry. Returns false when no fraction is at 0
        /// or below, or when that fraction has no entry.
        /// </summary>
        public bool NeedPayoff()
        {
            _currentPayoff = null;
            if (Stat.Shared.CurrentParams.Friends <= 0) _currentPayoff = DataModel.Payoff.FirstOrDefault(p => p.Fraction == "Друзья");
            else if (Stat.Shared.CurrentParams.Parents <= 0) _currentPayoff = DataModel.Payoff.FirstOrDefault(p => p.Fraction == "Родители");
            else if (Stat.Shared.CurrentParams.Partner <= 0) _currentPayoff = DataModel.Payoff.FirstOrDefault(p => p.Fraction == "Партнер");
            else if (Stat.Shared.CurrentParams.ClassMates <= 0) _currentPayoff = DataModel.Payoff.FirstOrDefault(p => p.Fraction == "Одноклассники");
            else if (Stat.Shared.CurrentParams.Studies <= 0) _currentPayoff = DataModel.Payoff.FirstOrDefault(p => p.Fraction == "Учеба");

            return _currentPayoff != null;
        }

        /// <summary>
        /// Requires NeedPayoff to have returned true. A Money value that fails to parse counts as a
        /// cost of 0.
        /// </summary>
        public bool CanPayoff()
        {
            int need = 0;
            int.TryParse(_currentPayoff.Money, out need);
            return Stat.Shared.CurrentParams.Money >= need;
        }

        public string GetPayOffMessage()
        {
            return _currentPayoff?.Message;
        }

        /// <summary>
        /// Adds 4 to the stored payoff's fraction and subtracts its cost. Example: Money "150" for
        /// Friends passes Friends +4 and Money -150 to Stat.Shared.Update.
        /// </summary>
        public void AcceptPayoff()
        {
            int need = 0;
            int.TryParse(_currentPayoff.Money, out need);
            switch (_currentPayoff.Fraction)
            {
                case "Одноклассники":
                    Stat.Shared.Update(new StatParams() { ClassMates = 4, Money = -need });
                    break;
                case "Друзья":
                    Stat.Shared.Update(new StatParams() { Friends = 4, Money = -need });
                    break;
                case "Родители":
                    Stat.Shared.Update(new StatParams() { Parents = 4, Money = -need });
                    break;
                case "Партнер":
                    Stat.Shared.Update(new StatParams() { Partner = 4, Money = -need });
                    break;
                case "Учеба":
                    Stat.Shared.Update(new StatParams() { Studies = 4, Money = -need });
                    break;
            }

        }

        #endregion
    }
}
