using System.Windows.Controls;
using System.Windows.Media;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Scrolling helpers for ListBoxHelper. They rely on the ListBox's default item scrolling,
    /// where the ScrollViewer's VerticalOffset is the index of the first visible item.
    /// </summary>
    public static class ListBoxExtensions
    {
        /// <summary>
        /// The panel that hosts the items, or null before the template is applied.
        /// </summary>
        public static Panel GetPanel(this ListBox listBox)
        {
            ItemsPresenter presenter = GUIUtils.FindVisualChild<ItemsPresenter>(listBox);
            if (presenter == null || VisualTreeHelper.GetChildrenCount(presenter) == 0)
                return null;

            return VisualTreeHelper.GetChild(presenter, 0) as Panel;
        }

        public static object GetFirstVisibleItem(this ListBox listBox)
        {
            ScrollViewer scrollViewer = GUIUtils.FindVisualChild<ScrollViewer>(listBox);
            if (scrollViewer == null)
                return null;

            int index = (int)scrollViewer.VerticalOffset;
            return index < listBox.Items.Count ? listBox.Items[index] : null;
        }

        /// <summary>
        /// Does nothing when the item is not in Items or there is no ScrollViewer yet, as when the
        /// attached property is set before the list is loaded.
        /// </summary>
        public static void SetFirstVisibleItem(this ListBox listBox, object item)
        {
            int index = listBox.Items.IndexOf(item);
            ScrollViewer scrollViewer = GUIUtils.FindVisualChild<ScrollViewer>(listBox);
            if (index < 0 || scrollViewer == null)
                return;

            scrollViewer.ScrollToVerticalOffset(index);
        }
    }
}
