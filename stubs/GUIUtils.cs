// Stand-in for GUIUtils of the maker's BelsaTra.Utils library, with the members GarmeRix calls.
using System.Windows;
using System.Windows.Media;

namespace BelsaTra.Utils
{
    public static class GUIUtils
    {
        /// <summary>
        /// The first descendant of type T, depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? FindVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The element itself or its nearest ancestor of type T, or null. A non-Visual such as a
        /// text Run is walked up the logical tree, which VisualTreeHelper cannot do.
        /// </summary>
        public static T FindVisualAncestorByType<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as T;
        }
    }
}
