/*
 * Once the template is applied, finds the ScrollViewer in the drop-down popup, makes it scroll by
 * pixels rather than by whole items and blocks its context menu; without the popup part or the
 * scroller nothing changes.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
    public class SmoothScrollComboBox : ComboBox

    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Popup PART_Popup = GetTemplateChild("PART_Popup") as Popup;
            if (PART_Popup != null)
            {
                ScrollViewer PART_Scroller = GUIUtils.FindVisualChild<ScrollViewer>(PART_Popup.Child);
                if (PART_Scroller != null)
                {
                    PART_Scroller.CanContentScroll = false;
                    PART_Scroller.ContextMenuOpening += delegate (object sender, ContextMenuEventArgs e)
                    {
                        e.Handled = true;
                    };
                }
            }
        }
    }
}
