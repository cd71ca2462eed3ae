using System.Collections.Generic;
using System.Windows;

namespace CustomWpfControls.Classes
{
    public class ItemsSelectedRoutedEventArgs : RoutedEventArgs
    {
        public ItemsSelectedRoutedEventArgs(List<object> selected, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            SelectedObjects = selected;
        }

        public IEnumerable<object> SelectedObjects { get; private set; }
    }
}
