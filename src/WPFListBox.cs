/*
 * List box whose items use WPFListBoxItem containers and which marks double-clicks that miss an
 * item as handled, so later double-click handlers only see double-clicks on items.
 */
using System.Windows;
using System.Windows.Media;

using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using BelsaTra.Utils;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace BelsaTra.GarmeRix
{
    public class WPFListBox : ListBox
    {
        // Using a DependencyProperty as the backing store for SizeOfListItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SizeOfListItemProperty =
            DependencyProperty.Register("SizeOfListItem", typeof(ESizeOfListItem), typeof(WPFListBox),
            new FrameworkPropertyMetadata(ESizeOfListItem.TwoLine,FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// This class only stores the value; because of AffectsRender, a change requests a redraw.
        /// </summary>
        public ESizeOfListItem SizeOfListItem
        {
            get { return (ESizeOfListItem)GetValue(SizeOfListItemProperty); }
            set { SetValue(SizeOfListItemProperty, value); }
        }

        public WPFListBox()
        {
            PreviewMouseDoubleClick += new MouseButtonEventHandler(RSListBox_PreviewMouseDoubleClick);
        }

        void RSListBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MouseEventHandlerHelper(e);
        }

        /// <summary>
        /// Climbs the logical tree past text Inline elements, which are not Visuals, then the
        /// visual tree to the nearest Control; unless that Control is a ListBoxItem, the event is
        /// marked handled. A double-click on a button inside an item template is therefore
        /// swallowed as well.
        /// </summary>
        public static void MouseEventHandlerHelper(RoutedEventArgs e)
        {
            // задача: определить, было ли событие на item
            DependencyObject parent = (DependencyObject)e.OriginalSource;

            while (parent != null && parent is Inline) { parent = LogicalTreeHelper.GetParent(parent); }
            while (parent != null && parent is Visual && !(parent is Control)) { parent = VisualTreeHelper.GetParent(parent); }
            if (parent is ListBoxItem) return;

            e.Handled = true;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new WPFListBoxItem();
        }
    }
}
