/*
 * Attached bool IsChecked that, whenever its value changes on a ToggleButton, copies the new value
 * into the button's own IsChecked; on any other element the value is only stored.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace BelsaTra.GarmeRix
{
    public class ToggleButtonExtender
    {
        public static bool GetIsChecked(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsCheckedProperty);
        }

        public static void SetIsChecked(DependencyObject obj, bool value)
        {
            obj.SetValue(IsCheckedProperty, value);
        }

        /// <summary>
        /// The default is false, so setting false first raises no callback; toggling the button
        /// does not write back to this property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.RegisterAttached("IsChecked", typeof(bool),
            typeof(ToggleButtonExtender), new PropertyMetadata(new PropertyChangedCallback(OnChanged)));

        private static void OnChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            ToggleButton tb = o as ToggleButton;
            if (tb != null) tb.IsChecked = (bool)args.NewValue;
        }
    }
}
