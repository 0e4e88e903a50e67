/*
 * A toggle button that adds an optional image, two margin properties and click reporting. Setting
 * ImageSource switches the read-only ImageZoneVisibility between Visible and Collapsed. OnClick
 * reports the click, then runs the base click through ExceptionHelper.Execute.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace BelsaTra.GarmeRix
{
    public class WPFToggleButton : ToggleButton
    {
        #region Dependency properties

        public static readonly DependencyProperty IconMarginProperty =
            DependencyProperty.Register("IconMargin", typeof(Thickness),
            typeof(WPFToggleButton));

        public Thickness IconMargin
        {
            get { return (Thickness)GetValue(IconMarginProperty); }
            set { SetValue(IconMarginProperty, value); }
        }

    public static readonly DependencyProperty TextMarginProperty =
            DependencyProperty.Register("TextMargin", typeof(Thickness),
            typeof(WPFToggleButton));

        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        /// <summary>
        /// AffectsMeasure and AffectsRender make a new image trigger layout and redraw.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource),
                typeof(WPFToggleButton),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.AffectsMeasure |
                 FrameworkPropertyMetadataOptions.AffectsRender,
                 OnSourceChanged));

        private static void OnSourceChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            WPFToggleButton b = d as WPFToggleButton;
            if (e.NewValue != null)
                b.ImageZoneVisibility = Visibility.Visible;
            else
                b.ImageZoneVisibility = Visibility.Collapsed;
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
  
        /// <summary>
        /// It is read-only outside the class, so only OnSourceChanged or a subclass through the
        /// protected setter changes it. It defaults to Collapsed, matching the null default of
        /// ImageSource.
        /// </summary>
        private static readonly DependencyPropertyKey ImageZoneVisibilityPropertyKey =
             DependencyProperty.RegisterReadOnly("ImageZoneVisibility", typeof(Visibility),
             typeof(WPFToggleButton), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ImageZoneVisibilityProperty =
            ImageZoneVisibilityPropertyKey.DependencyProperty;

        public Visibility ImageZoneVisibility
        {
            get { return (Visibility)GetValue(ImageZoneVisibilityProperty); }
            protected set { SetValue(ImageZoneVisibilityPropertyKey, value); }
        }

        #endregion

        protected override void OnClick()
        {
            // The usage entry is appended before the click runs, so it is recorded even if the
            // base click fails.
            BelsaTra.BaseServicesNet.UsageStatistics.AppendReport("GenericClicks", Name);
            // base.OnClick, which toggles the state and raises Click, runs inside
            // ExceptionHelper.Execute by way of BaseClickMethod.
            ExceptionHelper.Execute(BaseClickMethod);
        }

        private void BaseClickMethod()
        {
            base.OnClick();
        }
    }
}
