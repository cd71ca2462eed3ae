/*
 * Theme filter that ignores any result map and judges a theme only by its ownedTicket.
 */
using CommunicationsClasses.Contracts;
using ResultMaps;

namespace ThemeFilters
{
    internal class DefaultThemeFilter : NestedResultMap
    {
        protected int OwnedTicket;

        public DefaultThemeFilter(int ownedTicket)
        {
            OwnedTicket = ownedTicket;
        }

        internal override bool IsAvailable(ExternalThemeComm theme)
        {
            return IsAvailableTheme(theme);
        }

        private bool IsAvailableTheme(ExternalThemeComm theme)
        {
            // A theme whose ownedTicket is -1 passes for every OwnedTicket value.
            return theme.ownedTicket == OwnedTicket || theme.ownedTicket == -1;
        }
    }
}
