/*
 * Index search driven by a student's past attempts. The constructor sorts every recorded attempt
 * into buckets by question group id, and FindIndex uses those buckets to pick a question.
 */
using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using Search;

namespace ResultGrouping
{
    // Groups the answering attempts of a student by question group
    internal class ResultsByGroup : IIndexSearch
    {
        private Dictionary<int, List<QuestionAnsweringAttempt>> _groupAttempts;

        public ResultsByGroup(StudentProgressInfoComm progress, List<ExternalThemeComm> themes)
        {
            _groupAttempts = new Dictionary<int, List<QuestionAnsweringAttempt>>();

            // Only the map's values are read; the question keys are not used.
            foreach (QuestionAnsweringAttempt attempt in progress.QuestionToResultsMap.Select(pair => pair.Value))
            {
                if (!_groupAttempts.ContainsKey(attempt.QuestionGroupId))
                {
                    _groupAttempts[attempt.QuestionGroupId] = new List<QuestionAnsweringAttempt>();
                }
                _groupAttempts[attempt.QuestionGroupId].Add(attempt);
            }
        }

        /// <summary>
        /// Prefers the first question the student has not yet passed; otherwise any.
        /// </summary>
        public int FindIndex(int testNumber, List<int> questionIds)
        {
            // Any bucket counts, so an id is passed if a passed attempt for it exists in any
            // group; for ids [5, 8] with only 5 passed, the result is 1.
            int index = questionIds.FindIndex(id => !_groupAttempts.Values.Any(list => list.Any(a => a.QuestionId == id && a.IsPassed)));
            // List.FindIndex gives -1 when every id is passed or the list is empty, and this falls
            // back to a random position.
            return index >= 0 ? index : CommunicationsClasses.Others.Randomize.Next(questionIds.Count);
        }
    }
}
