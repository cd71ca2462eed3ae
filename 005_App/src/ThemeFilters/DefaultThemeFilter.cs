using CommunicationsClasses.Contracts;
using ResultMaps;

namespace ThemeFilters
{
    internal class DefaultThemeFilter : NestedResultMap
    {
        protected int OwnedTicket;

        public DefaultThemeFilter()
        {

        }

        private bool IsAvailableTheme(ExternalThemeComm theme)
        {
            // An ownedTicket of -1 makes the theme available to every ticket.
            return theme.ownedTicket == OwnedTicket || theme.ownedTicket == -1;
        }
    }
}
