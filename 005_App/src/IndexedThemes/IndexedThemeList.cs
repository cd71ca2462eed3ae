using System.Collections.Generic;
using Identifiers;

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
    }
}
