/*
 * Selection that gives the base class no index search. It gathers the question ids of every given
 * theme within the testing type's categories.
 */
using System.Collections.Generic;
using CommunicationsClasses.Contracts;
using QuestionCaching;
using ThemeSelectionLogic;

namespace ThemeLoading
{
    internal class ThemeIdLoader: ThemeSelectionBase
    {
        private readonly List<int> _externalQuestions;
        public ThemeIdLoader(TestingTypeComm testType, 
                            List<ExternalThemeComm> themes, int maxQuestions)
            : base(testType, themes, maxQuestions, null)
        {
            // The base constructor has already run by this point.
            _externalQuestions  = new List<int>();

            foreach (ExternalThemeComm themeComm in themes)
            {
                // Ids are appended in theme order, and repeats are kept.
                _externalQuestions.AddRange(
                  QuestionDataCache.Instance.GetQuestionsIDsFromTheme(themeComm.id, testType.Category)
                    );
            }
        }
    }
}
