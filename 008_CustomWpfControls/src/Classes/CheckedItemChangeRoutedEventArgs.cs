/*
 * Routed event arguments that carry the affected CheckItem and a Canceled flag a handler can set;
 * the constructors just forward to RoutedEventArgs.
 */
using System.Windows;

namespace CustomWpfControls.Classes
{
    public class CheckedItemChangeRoutedEventArgs : RoutedEventArgs
    {
        public bool Canceled { get; set; }
        public CheckItem Item { get; set; }

        public CheckedItemChangeRoutedEventArgs()
            : base()
        {
        }

        public CheckedItemChangeRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public CheckedItemChangeRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
