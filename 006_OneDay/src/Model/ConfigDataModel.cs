/*
 * Groups the game's configuration records into one typed list per record kind, plus infosec
 * question lists grouped by a string key.
 */
using System.Collections.Generic;

namespace OneDay.Model
{
    public class ConfigDataModel
    {
        public List<QuestionModel> QDay { get; }
        public List<QuestionModel> QSchool { get; }
        public List<EventModel> Events { get; }
        public List<ReactionModel> Reactions { get; }
        public List<LimiterModel> Limiters { get; }
        public List<MissionModel> Missions { get; }
        public List<EndingModel> Endings { get; }
        public List<PayoffModel> Payoff { get; }

        /// <summary>
        /// Unlike the flat lists above, each string key holds its own list of infosec questions.
        /// </summary>
        public Dictionary<string, List<InfoSecModel>> IsQuestions { get; }
    }
}
