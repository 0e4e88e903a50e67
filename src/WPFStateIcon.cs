/*
 * Image that takes its Source from an ImageList in one of two ways: State picks an icon by index,
 * and StateAsPercentage scales a value from 0 to 100 across the list. Each of the three properties
 * has its own change callback. The state callbacks do nothing until a list is set, and setting a
 * list applies the current percentage if it is non-zero, otherwise the current State.
 */
using System.Windows;

using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BelsaTra.Utils;
using System.Windows.Threading;
using BelsaTra.BaseServicesNet;

namespace BelsaTra.GarmeRix
{
        public class WPFStateIcon : System.Windows.Controls.Image
        {
            /// <summary>
            /// Nullable so that null can clear the image; the default is index 0.
            /// </summary>
            public static readonly DependencyProperty StateProperty =
                DependencyProperty.Register(
                    "State",
                    typeof(int?),
                    typeof(WPFStateIcon),
                    new PropertyMetadata(0, OnStatePropertyChanged));

            public int? State
            {
                get { return (int?)GetValue(StateProperty); }
                set { SetValue(StateProperty, value); }
            }

            public static readonly DependencyProperty StateAsPercentageProperty =
                DependencyProperty.Register(
                    "StateAsPercentage",
                    typeof(int),
                    typeof(WPFStateIcon),
                    new PropertyMetadata(0, OnStateAsPercentagePropertyChanged));

            public int StateAsPercentage
            {
                get { return (int)GetValue(StateAsPercentageProperty); }
                set { SetValue(StateAsPercentageProperty, value); }
            }

            public static readonly DependencyProperty IconImageListProperty =
                DependencyProperty.Register(
                    "IconImageList",
                    typeof(ImageList),
                    typeof(WPFStateIcon),
                    new PropertyMetadata(null, OnIconImageListPropertyChanged));

            public ImageList IconImageList
            {
                get { return (ImageList)GetValue(IconImageListProperty); }
                set { SetValue(IconImageListProperty, value); }
            }

            private static void OnStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                WPFStateIcon wpfStateIcon = (WPFStateIcon)d;

                // Without a list, the new State is only stored; OnIconImageListPropertyChanged
                // applies it once a list is set.
                if (wpfStateIcon.IconImageList == null) return;

                int? imgIndex = e.NewValue as int?;

                if (!imgIndex.HasValue)
                {
                    wpfStateIcon.Source = null;
                    return;
                }

                // The index is passed to GetIcon without a range check, and StateAsPercentage is
                // not consulted, so whichever of State and StateAsPercentage changed last decides
                // the icon.
                wpfStateIcon.Source = wpfStateIcon.IconImageList.GetIcon(imgIndex.Value);
            }

            /// <summary>
            /// The percentage is clamped to 0..100 and scaled by the icon count with integer
            /// division: 50% of 8 icons gives index 4, and 100% gives the last icon.
            /// </summary>
            private void SetIconBasedOnPercentageState(int percentage, ImageList imgList)
            {
                if (imgList == null) return;

                if (percentage < 0) { percentage = 0; }
                else if (percentage > 100) { percentage = 100; }

                Source = imgList.GetIcon(System.Math.Min(percentage * imgList.IconCount() / 100, imgList.IconCount() - 1));
            }

            /// <summary>
            /// Here 0 is a real value that gives index 0, unlike the list callback, which treats a
            /// zero percentage as unused and falls back to State.
            /// </summary>
            private static void OnStateAsPercentagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                WPFStateIcon wpfStateIcon = d as WPFStateIcon;
                if (wpfStateIcon != null)
                    wpfStateIcon.SetIconBasedOnPercentageState((int)e.NewValue, wpfStateIcon.IconImageList);
            }

            private static void OnIconImageListPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                WPFStateIcon wpfStateIcon = (WPFStateIcon)d;

                // Clearing the list leaves the current Source in place.
                if (e.NewValue == null) return;

                // Example: with State 3 and StateAsPercentage 0, a new list shows its icon 3; with
                // StateAsPercentage 50 and 8 icons, icon 4 is shown instead.
                if (wpfStateIcon.StateAsPercentage != 0)
                {
                    wpfStateIcon.SetIconBasedOnPercentageState(wpfStateIcon.StateAsPercentage, (ImageList)e.NewValue);
                    return;
                }

                wpfStateIcon.Source = !wpfStateIcon.State.HasValue ? null : ((ImageList)e.NewValue).GetIcon(wpfStateIcon.State.Value);
            }
    }
}
