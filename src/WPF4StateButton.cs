/*
 * Button that shows one of four sets of tooltip, text content and icon, chosen by the integer
 * State. All thirteen of its dependency properties share one change callback, which re-runs
 * UpdateButton for the current State, so changing the state or any per-state value refreshes the
 * display. Values are copied onto the inherited ToolTip, Content and ImageSource properties, not
 * bound to them.
 */
using System.Windows;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
	public class WPF4StateButton : WPFButton
	{
		/// <summary>
		/// Selects which numbered ToolTip, Content and Icon values are shown; the default is 0.
		/// </summary>
		public int State
		{
			get { return (int)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		/// <summary>
		/// Tooltip text for state 0; when state 0 is applied, null leaves the current ToolTip in
		/// place.
		/// </summary>
		public string ToolTip0
		{
			get { return (string)GetValue(ToolTip0Property); }
			set { SetValue(ToolTip0Property, value); }
		}

		public string ToolTip1
		{
			get { return (string)GetValue(ToolTip1Property); }
			set { SetValue(ToolTip1Property, value); }
		}

		public string ToolTip2
		{
			get { return (string)GetValue(ToolTip2Property); }
			set { SetValue(ToolTip2Property, value); }
		}

		public string ToolTip3
		{
			get { return (string)GetValue(ToolTip3Property); }
			set { SetValue(ToolTip3Property, value); }
		}

		/// <summary>
		/// Text content for state 0; when state 0 is applied, null leaves the current Content in
		/// place.
		/// </summary>
		public string Content0
		{
			get { return (string)GetValue(Content0Property); }
			set { SetValue(Content0Property, value); }
		}

		public string Content1
		{
			get { return (string)GetValue(Content1Property); }
			set { SetValue(Content1Property, value); }
		}

		public string Content2
		{
			get { return (string)GetValue(Content2Property); }
			set { SetValue(Content2Property, value); }
		}

		public string Content3
		{
			get { return (string)GetValue(Content3Property); }
			set { SetValue(Content3Property, value); }
		}

		/// <summary>
		/// Icon for state 0; when state 0 is applied, null leaves the current image in place.
		/// </summary>
		public ImageSource Icon0
		{
			get { return (ImageSource)GetValue(Icon0Property); }
			set { SetValue(Icon0Property, value); }
		}

		public ImageSource Icon1
		{
			get { return (ImageSource)GetValue(Icon1Property); }
			set { SetValue(Icon1Property, value); }
		}

		public ImageSource Icon2
		{
			get { return (ImageSource)GetValue(Icon2Property); }
			set { SetValue(Icon2Property, value); }
		}

		public ImageSource Icon3
		{
			get { return (ImageSource)GetValue(Icon3Property); }
			set { SetValue(Icon3Property, value); }
		}

		/// <summary>
		/// Change callbacks run only when a value actually changes, so the defaults (0 and null)
		/// are never applied at construction; the display first updates when one of these
		/// properties is set.
		/// </summary>
		public static readonly DependencyProperty StateProperty =
			DependencyProperty.Register("State", typeof(int), typeof(WPF4StateButton), new PropertyMetadata(0, OnAnyChange));

		public static readonly DependencyProperty ToolTip0Property =
			DependencyProperty.Register("ToolTip0", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty ToolTip1Property =
			DependencyProperty.Register("ToolTip1", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty ToolTip2Property =
			DependencyProperty.Register("ToolTip2", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty ToolTip3Property =
			DependencyProperty.Register("ToolTip3", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Content0Property =
			DependencyProperty.Register("Content0", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Content1Property =
			DependencyProperty.Register("Content1", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Content2Property =
			DependencyProperty.Register("Content2", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Content3Property =
			DependencyProperty.Register("Content3", typeof(string), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Icon0Property =
			DependencyProperty.Register("Icon0", typeof(ImageSource), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Icon1Property =
			DependencyProperty.Register("Icon1", typeof(ImageSource), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Icon2Property =
			DependencyProperty.Register("Icon2", typeof(ImageSource), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		public static readonly DependencyProperty Icon3Property =
			DependencyProperty.Register("Icon3", typeof(ImageSource), typeof(WPF4StateButton), new PropertyMetadata(null, OnAnyChange));

		/// <summary>
		/// d is a WPF4StateButton here, because every property using this callback is registered
		/// with that owner type.
		/// </summary>
		private static void OnAnyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((WPF4StateButton)d).UpdateButton();
		}

		/// <summary>
		/// Copies the current state's values onto the inherited properties and skips nulls, so a
		/// null value keeps whatever an earlier state set: with Content1 null, moving from State 0
		/// to 1 still shows Content0.
		/// </summary>
		private void UpdateButton()
		{
			// A State outside 0 to 3 matches no case and leaves tooltip, content and icon
			// unchanged.
			switch (State)
			{
				case 0:

					if (ToolTip0 != null)
						ToolTip = ToolTip0;

					if (Content0 != null)
						Content = Content0;

					if (Icon0 != null)
					{
						// ImageSource comes from WPFButton, and the icon is shown through it.
						ImageSource = Icon0;
					}
					break;
				case 1:

					if (ToolTip1 != null)
						ToolTip = ToolTip1;

					if (Content1 != null)
						Content = Content1;

					if (Icon1 != null)
					{
						ImageSource = Icon1;
					}
					break;
				case 2:

					if (ToolTip2 != null)
						ToolTip = ToolTip2;

					if (Content2 != null)
						Content = Content2;

					if (Icon2 != null)
					{
						ImageSource = Icon2;
					}
					break;
				case 3:

					if (ToolTip3 != null)
						ToolTip = ToolTip3;

					if (Content3 != null)
						Content = Content3;

					if (Icon3 != null)
					{
						ImageSource = Icon3;
					}
					break;
			}
		}

	}
}
