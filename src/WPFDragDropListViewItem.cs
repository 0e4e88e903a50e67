/*
 * A list view item that delays selection when the item pressed is already selected. The base
 * mouse-down handling then runs on button release instead, so the press does not change the
 * current selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BelsaTra.GarmeRix
{
    public class WPFDragDropListViewItem : WPFListViewBaseItem
    {
        private bool selected = false;

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            selected = false;
            //To avoid canceling selection when clicking on an already selected listviewitem
            if (!IsSelected)
            {
                base.OnMouseLeftButtonDown(e);
                selected = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (selected == false)
            {
                // The skipped mouse-down handling runs here on release, so a plain click still
                // applies the normal selection.
                base.OnMouseLeftButtonDown(e);
            }
            selected = false;
        }
    }
}
