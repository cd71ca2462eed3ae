using System.Collections.Generic;
using System.Linq;
using Identifiers;
using QuestionCaching;

namespace IndexedThemes
{
    internal class IndexedThemeList: IIdentifierSource
    {
        #region fields
        private int _external_category_id;
        private List<int> _ext_themes;
        #endregion

        #region constructor
        public IndexedThemeList(List<int> themes, int theme_category)
        {
            _external_category_id = theme_category;
            // A copy is taken, so later changes to the caller's list do not reach this object.
            _ext_themes = new List<int>(themes);
        }
        #endregion

        /// <summary>
        /// Question ids of every theme in the one category, in theme order.
        /// </summary>
        public List<int> GetIdentifiers()
        {
            return _ext_themes.SelectMany(theme => QuestionDataCache.Instance.GetQuestionsIDsFromTheme(theme, new List<int> { _external_category_id })).ToList();
        }
    }
}
