/*
 * Declares a ListView subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace BelsaTra.GarmeRix
{
    public class WPFListViewBase : ListView
    {
    }
}
