using System.Windows;
using System.Windows.Media;

namespace CustomWpfControls.Classes
{
    public static class UIHelpers
    {
        /// <summary>
        /// Nearest ancestor of type T (visual tree, else logical tree); null when there is none.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && !(parent is T))
                parent = GetParent(parent);
            return parent as T;
        }

        /// <summary>
        /// The element of type T (or its ancestor of type T) under point p of reference.
        /// </summary>
        public static T TryFindFromPoint<T>(UIElement reference, Point p) where T : DependencyObject
        {
            var element = reference.InputHitTest(p) as DependencyObject;
            if (element == null || element is T)
                return element as T;
            return TryFindParent<T>(element);
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            var parent = child is Visual ? VisualTreeHelper.GetParent(child) : null;
            return parent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
