/*
 * Adds an icon to Button as an ImageSource dependency property, which styles and bindings can set.
 * The CLR wrapper only reads and writes that property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Button with an ImageSource for its icon, which WPF4StateButton sets per state.
    /// </summary>
    public class WPFButton : Button
    {
        /// <summary>
        /// A new icon causes layout to run again and the button to be redrawn.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource),
                typeof(WPFButton),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.AffectsMeasure |
                 FrameworkPropertyMetadataOptions.AffectsRender));

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
    }
}
