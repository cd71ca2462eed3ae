/*
 * Collects the question ids of all external themes of the testing type within its categories, once
 * at construction, and serves them in ascending order.
 */
using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using Identifiers;
using QuestionCaching;

namespace ThemeSelection
{
    // Collects the sorted question ids of all external themes of the testing type
    internal class ThemeIdCollector : IIdentifierSource
    {
        private List<int> _externalQuestions;

        public ThemeIdCollector(TestingTypeComm testType)
        {
            _externalQuestions = new List<int>();
            var questionsCache = QuestionDataCache.Instance.QuestionsCache;
            // The result is discarded; the call only makes construction throw unless there is
            // exactly one category.
            testType.Category.Single();

            foreach (ExternalThemeComm themeComm in testType.ExternalThemes)
            {
                _externalQuestions.AddRange(
                    QuestionDataCache.Instance.GetQuestionsIDsFromTheme(themeComm.id, testType.Category)
                    );
            }
            // Sorts ascending in place, and repeated ids stay.
            _externalQuestions.Sort();
        }

        public List<int> GetIdentifiers()
        {
            // Returns the internal list itself, so a caller's changes show in later calls.
            return _externalQuestions;
        }
	}
}
