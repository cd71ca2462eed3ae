/*
 * Builds a question selection limited to one theme and the testing type's single category. The
 * base constructor runs first and sets up the shared theme results; this constructor then checks
 * the theme count, maps the theme's question ids through the category map into a sorted index
 * list, and keeps that theme's entry from ThemeResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Questions.Cache;
using CommunicationsClasses.Contracts;
using QuestionCaching;
using Search;
using ThemeSelectionLogic;

namespace CategoryPicks
{
    // Question selection, where all questions are taken from one theme and one category
    internal class CategoryPickSelection : ThemeSelectionBase
    {
        private readonly List<int> _questionIndexes;
        private readonly Dictionary<int, List<int>> _themeQuestions;

        #region Constructor
        public CategoryPickSelection(TestingTypeComm testType, List<ExternalThemeComm> themesCategory, int maxQuestions, IIndexSearch strategy)
            : base(testType, themesCategory, maxQuestions, strategy)
        {
            // Zero or several themes throw here, after the base constructor has already run.
            if (themesCategory.Count != 1)
            {
                throw new ArgumentException(StringResources.DecodeStringAt804Len44());
            }

            // Since we are here, the category is unique
            int category = TestingType.Category.Single();

            _questionIndexes = new List<int>();
            // Each id goes through the category map, then repeats collapse and the values are
            // sorted, so ids mapping to 7, 3 and 7 give [3, 7].
            _questionIndexes.AddRange(
                QuestionDataCache.Instance.GetQuestionsIDsFromTheme(Themes[0].id, testType.Category)
                    .Select(q => QuestionsCache.GetCategoryMaps()[category][q])
                    .Distinct()
                    .OrderBy(x => x));

            // The Dictionary indexer throws if the base class put no entry for this theme.
            _themeQuestions = ThemeResults[themesCategory[0].id];
        }

        #endregion
    }
}
