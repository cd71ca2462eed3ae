/*
 * Shared constructor for the selection family. It stores the testing type, themes, selection size
 * and index search, and creates an empty ThemeResults. It then picks a theme availability rule and
 * finally calls InitializeThemes, before any derived constructor body runs.
 */
using System.Collections.Generic;
using System.Linq;
using App.Questions.Cache;
using CommunicationsClasses.Contracts;
using Identifiers;
using QuestionCaching;
using ResultMaps;
using Search;
using ThemeFilters;

namespace ThemeSelectionLogic
{
    /// <summary>
    /// Base class for the family of the examinations
    /// </summary>
    internal partial class ThemeSelectionBase : IIdentifierSource
    {
        protected List<ExternalThemeComm> Themes;
        protected int SelectionSize;
        protected readonly IIndexSearch Strategy;
       protected Dictionary<int, Dictionary<int, List<int>>> ThemeResults;
        protected NestedResultMap ResultMap;
        protected TestingTypeComm TestingType;
        protected QuestionCache QuestionsCache;

        /// <summary>
        /// Examination constructor
        /// </summary>
        public ThemeSelectionBase(TestingTypeComm testType,
                            List<ExternalThemeComm> themesCategory, int maxQuestions, IIndexSearch strategy)
        {
            TestingType = testType;
            QuestionsCache = QuestionDataCache.Instance.QuestionsCache;
            Themes = themesCategory;
            SelectionSize = maxQuestions;
            Strategy = strategy;
            // ResultMap below may hold this same dictionary, so it sees whatever InitializeThemes
            // later adds.
            ThemeResults = new Dictionary<int, Dictionary<int, List<int>>>();

            // Any theme with position -1 switches to map-based availability; otherwise themes are
            // filtered by the testing type's StartFromTicket.
            if (themesCategory.Any(theme => theme.position == -1))
            {
                ResultMap = new NestedResultMap(ThemeResults);
            }
            else
            {
                ResultMap = new DefaultThemeFilter(testType.StartFromTicket);
            }

            // Runs last, so every field above is already set when it does.
            InitializeThemes(themesCategory);
        }
    }
} 
