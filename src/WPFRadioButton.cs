/*
 * Radio button with margin and image properties for its template. Setting ImageSource switches the
 * read-only ImageZoneVisibility between Visible and Collapsed, and each check appends a
 * GenericClicks usage report with the control's Name before the normal checked handling runs.
 */
using System.Windows;
using System.Windows.Media;

using System.Windows.Controls;
using BelsaTra.Utils;
using System.Windows.Controls.Primitives;
using BelsaTra.BaseServicesNet;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Interaction logic for WPFRadioButton
    /// </summary>
    public class WPFRadioButton : RadioButton
    {
        // Using a DependencyProperty as the backing store for IconMargin.
        public static readonly DependencyProperty IconMarginProperty =
            DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(WPFRadioButton));

        // Using a DependencyProperty as the backing store for TextMargin.
        public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(WPFRadioButton));

        // Using a DependencyProperty as the backing store for ImageSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(WPFRadioButton),
            new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
            OnSourceChanged));

        /// <summary>
        /// Neither margin property registers metadata, so both default to a zero Thickness and no
        /// change callback runs.
        /// </summary>
        public Thickness IconMargin
        {
            get { return (Thickness)GetValue(IconMarginProperty); }
            set { SetValue(IconMarginProperty, value); }
        }

        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }
        
        /// <summary>
        /// A change re-measures and redraws the control and, through OnSourceChanged, updates
        /// ImageZoneVisibility.
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Any non-null image shows the image zone and null hides it; the initial Collapsed value
        /// matches the null default image.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFRadioButton radioButton = d as WPFRadioButton;
            if (e.NewValue != null)
            {
                radioButton.ImageZoneVisibility = Visibility.Visible;
            }
            else
            {
                radioButton.ImageZoneVisibility = Visibility.Collapsed;
            }
        }

        // Using a DependencyProperty as the backing store for ImageZoneVisibility.  This enables animation, styling, binding, etc...
        private static readonly DependencyPropertyKey ImageZoneVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("ImageZoneVisibility", typeof(Visibility), typeof(WPFRadioButton),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Other code can read and bind this property, but only this class and its subclasses can
        /// set it, through the private key.
        /// </summary>
        public static readonly DependencyProperty ImageZoneVisibilityProperty = ImageZoneVisibilityPropertyKey.DependencyProperty;

        public Visibility ImageZoneVisibility
        {
            get { return (Visibility)GetValue(ImageZoneVisibilityProperty); }
            protected set { SetValue(ImageZoneVisibilityPropertyKey, value); }
        }

        #region Events
        /// <summary>
        /// Only checking passes through here, not unchecking; the report is recorded before any
        /// Checked handler runs.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            UsageStatistics.AppendReport("GenericClicks", Name);
            BaseCheckedMethod(e);
        }

        /// <summary>
        /// Calls RadioButton's own OnChecked, which raises the Checked event.
        /// </summary>
        private void BaseCheckedMethod(RoutedEventArgs e)
        {
            base.OnChecked(e);
        }
        #endregion
    }
}
