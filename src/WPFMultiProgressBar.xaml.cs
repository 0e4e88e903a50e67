/*
 * A bar built from two grids. grdProgress gets a width proportional to Value as a percentage, and
 * grdVisible and grdProgress take brushes looked up by BackgroundIndex and ForegroundIndex in
 * BrushesDictionary. Content and Foreground go straight to txtContent. Every change of Value, of
 * an index or of the dictionary calls DrawProgress, which reads the width last stored in
 * ActualValue. The track stays hidden from construction until DrawProgress runs with a non-empty
 * dictionary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelsaTra.Utils;
using BelsaTra;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Interaction logic for WPFMultiProgressBar.xaml
    /// </summary>
    public partial class WPFMultiProgressBar : Grid
    {
        public String Content
        {
            get { return (String)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int ForegroundIndex
        {
            get { return (int)GetValue(ForegroundIndexProperty); }
            set { SetValue(ForegroundIndexProperty, value); }
        }

        public int BackgroundIndex
        {
            get { return (int)GetValue(BackgroundIndexProperty); }
            set { SetValue(BackgroundIndexProperty, value); }
        }
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public BrushesDictionary BrushesDictionary
        {
            get { return (BrushesDictionary)GetValue(BrushesDictionaryProperty); }
            set { SetValue(BrushesDictionaryProperty, value); }
        }

        /// <summary>
        /// This is the width of the filled part in layout units, not a percentage. It starts at 1
        /// and is only replaced when Value changes to zero or more.
        /// </summary>
        private double ActualValue = 1;
        public WPFMultiProgressBar()
        {
            // InitializeComponent runs inside a using scope of HpcHelperNET built on the static
            // hpc_WPFMultiProgressBar, which is disposed when this block ends.
            using (HpcHelperNET hpcmeasure = new HpcHelperNET(hpc_WPFMultiProgressBar))
            {
            InitializeComponent();
            grdVisible.Visibility = Visibility.Hidden;
            }
        }

        public static BelsaTra.Utils.HighPerfCounterNET hpc_WPFMultiProgressBar=new BelsaTra.Utils.HighPerfCounterNET("WPFMultiProgressBar.ctor");

        public static readonly DependencyProperty ContentProperty =
    DependencyProperty.Register("Content", typeof(String), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(string.Empty, OnContentPropertyChanged));
        private static void OnContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            pb.txtContent.Text = (String)e.NewValue;
        }

        /// <summary>
        /// The default of -1 means no progress; DrawProgress collapses the track for any negative
        /// Value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
    DependencyProperty.Register("Value", typeof(int), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(-1, OnValuePropertyChanged));

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            int val = (int)e.NewValue;

            // The usable width is the current ActualWidth less the left and right margins of both
            // grids, and it is read only when Value changes.
            var maxWidth = pb.ActualWidth - pb.grdVisible.Margin.Left -
                                    pb.grdVisible.Margin.Right - pb.grdProgress.Margin.Left -
                                    pb.grdProgress.Margin.Right;
            // Example: ActualWidth 210 with margins totalling 10 gives maxWidth 200, so Value 25
            // stores 200 * 25 / 100 = 50. Value 150 stores 200, and a negative Value keeps the
            // previous width.
            if (val >= 0 && val <= 100)
                pb.ActualValue = maxWidth * (val) / 100;
            else if (val > 100)
                pb.ActualValue = maxWidth;
            DrawProgress(pb);
        }

        public static readonly DependencyProperty ForegroundIndexProperty =
    DependencyProperty.Register("ForegroundIndex", typeof(int), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(0, OnForegroundIndexPropertyChanged));
        private static void OnForegroundIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            DrawProgress(pb);
        }

        #region Background Property

        public static readonly DependencyProperty BackgroundIndexProperty =
    DependencyProperty.Register("BackgroundIndex", typeof(int), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(0, OnBackgroundIndexChanged));
        private static void OnBackgroundIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            DrawProgress(pb);
        }
        #endregion

        #region Foreground Property

        /// <summary>
        /// The White default is not pushed to txtContent, since the callback runs only when the
        /// value changes.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
    DependencyProperty.Register("Foreground", typeof(Brush), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(Brushes.White, OnForegroundPropertyChanged));
        private static void OnForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            pb.txtContent.Foreground = (Brush)e.NewValue;
        }

        #endregion

        #region BrushesDictionary Property

        public static readonly DependencyProperty BrushesDictionaryProperty =
    DependencyProperty.Register("BrushesDictionary", typeof(BrushesDictionary), typeof(WPFMultiProgressBar),
                              new PropertyMetadata(null, OnBrushesDictionaryPropertyChanged));
        private static void OnBrushesDictionaryPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WPFMultiProgressBar pb = (WPFMultiProgressBar)d;
            DrawProgress(pb);
        }

        #endregion

        #region Other Methods
        private static void DrawProgress(WPFMultiProgressBar pb)
        {
            // With no dictionary, or an empty one, nothing is updated, not even visibility.
            if (pb.BrushesDictionary == null || pb.BrushesDictionary.Count == 0)
                return;

            if (pb.BrushesDictionary.ContainsKey(pb.BackgroundIndex) && pb.BrushesDictionary[pb.BackgroundIndex] != null)
                pb.grdVisible.Background = pb.BrushesDictionary[pb.BackgroundIndex];
            else
                pb.grdVisible.Background = null;


            // The fill gets its brush only when the stored width truncates to more than zero, so
            // Value 0 leaves it without a background.
            if (pb.BrushesDictionary.ContainsKey(pb.ForegroundIndex) && pb.BrushesDictionary[pb.ForegroundIndex] != null && (int)pb.ActualValue > 0)
                pb.grdProgress.Background = pb.BrushesDictionary[pb.ForegroundIndex];
            else
                pb.grdProgress.Background = null;


            pb.grdVisible.Visibility = pb.Value >= 0 ? Visibility.Visible : Visibility.Collapsed;

            // The fill is kept at least 1 wide even when empty; a stored 49.7 becomes 49.
            pb.grdProgress.Width = Math.Max(1, (int)pb.ActualValue);
        }

        #endregion
    }
}
