/*
 * Supplies the question ids for a fixed list of themes inside one category.
 */
using System.Collections.Generic;
using System.Linq;
using Identifiers;
using QuestionCaching;

namespace IndexedThemes
{
    internal class IndexedThemeList: IIdentifierSource
    {
        #region fields
        private int _categoryId;
        private List<int> _themes;
        #endregion

        #region constructor
        public IndexedThemeList(List<int> themes, int categoryId)
        {
            _categoryId = categoryId;
            // Copied, so later changes to the caller's list do not affect this source.
            _themes = new List<int>(themes);
        }
        #endregion

        /// <summary>
        /// Question ids of every theme in the one category, in theme order.
        /// </summary>
        public List<int> GetIdentifiers()
        {
            // Each call queries the cache again, and ids are joined in theme order without sorting
            // or removing repeats.
            return _themes.SelectMany(theme => QuestionDataCache.Instance.GetQuestionsIDsFromTheme(theme, new List<int> { _categoryId })).ToList();
        }
    }
}
