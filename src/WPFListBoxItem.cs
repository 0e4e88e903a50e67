using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// The item container that WPFListBox generates.
    /// </summary>
    public class WPFListBoxItem : ListBoxItem
    {
    }
}
