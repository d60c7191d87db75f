/*
 * Tracks the current position in an infosec question list.
 */
using System.Collections.Generic;

namespace OneDay.Model
{
    public class InfosecAction : IOneDayAction
    {
        public int Index { get; set; }

        public List<InfoSecModel> Questions { get; set; }

        /// <summary>
        /// With three questions, Index 1 gives 3 &gt; 2, true; Index 2 gives false.
        /// </summary>
        public bool HasNext => Questions.Count > Index + 1;

        public InfoSecModel Question => Questions[Index];
    }
}
