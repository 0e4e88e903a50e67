/*
 * Item container that, when an already selected item is pressed, skips ListBoxItem's press
 * handling (which does the selecting) and runs it on release instead; the selected field records
 * whether the press already ran that handling, so release does not repeat it.
 */
using System.Windows;


using System.Windows.Controls;
using System.Windows.Input;
using BelsaTra.Utils;
using System.Windows.Controls.Primitives;
using BelsaTra.BaseServicesNet;

namespace BelsaTra.GarmeRix
{
    public class WPFDragDropListBoxItem : WPFListBoxItem
    {
        private bool selected;

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            selected = false;
            if (!IsSelected)
            {
                base.OnMouseLeftButtonDown(e);
                selected = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (!selected)
            {
                base.OnMouseLeftButtonDown(e);
            }
            selected = false;
        }
    }
}
