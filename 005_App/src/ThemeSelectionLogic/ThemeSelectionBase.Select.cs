using System.Collections.Generic;
using System.Linq;
using CommunicationsClasses.Contracts;
using CommunicationsClasses.Others;
using QuestionCaching;

namespace ThemeSelectionLogic
{
    internal partial class ThemeSelectionBase
    {
        /// <summary>
        /// Groups each theme's questions (in the testing type's categories) by question group.
        /// </summary>
        private void InitializeThemes(List<ExternalThemeComm> themes)
        {
            foreach (var theme in themes)
            {
                ThemeResults[theme.id] = QuestionDataCache.Instance.GetQuestionsIDsFromTheme(theme.id, TestingType.Category)
                    .GroupBy(id => QuestionsCache.GetQuestion(id).groupId)
                    .ToDictionary(group => group.Key, group => group.ToList());
            }
        }

        /// <summary>
        /// One question per group of every theme the result map admits, chosen by the strategy
        /// (random without one), at most SelectionSize of them.
        /// </summary>
        public virtual List<int> GetIdentifiers()
        {
            var ids = new List<int>();
            foreach (var theme in Themes.Where(t => ResultMap.IsAvailable(t)))
            {
                foreach (var group in ThemeResults[theme.id].Values)
                {
                    ids.Add(group[Strategy?.FindIndex(theme.id, group) ?? Randomize.Next(group.Count)]);
                }
            }
            return SelectionSize > 0 ? ids.Take(SelectionSize).ToList() : ids;
        }
    }
}
