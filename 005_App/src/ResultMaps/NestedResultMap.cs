/*
 * Decides whether a theme may be used. With a theme-to-group-to-questions map, a theme is
 * available only if its id is a key; the parameterless constructor leaves the map null, so every
 * theme passes.
 */
using System.Collections.Generic;
using CommunicationsClasses.Contracts;

namespace ResultMaps
{
    // Base class for the family of the question selection maps
    internal class NestedResultMap
    {
        readonly Dictionary<int, Dictionary<int, List<int>>> _themeToGroupToQuestions;

        int _index;

        public NestedResultMap()
        {
        }

        public NestedResultMap(Dictionary<int, Dictionary<int, List<int>>> themeToGroupToQuestions)
        {
            this._themeToGroupToQuestions = themeToGroupToQuestions;
        }

        /// <summary>
        /// Virtual so that filters such as DefaultThemeFilter can replace the rule.
        /// </summary>
        internal virtual bool IsAvailable(ExternalThemeComm theme)
        {
            return _themeToGroupToQuestions == null || _themeToGroupToQuestions.ContainsKey(theme.id);
        }
    }
}
