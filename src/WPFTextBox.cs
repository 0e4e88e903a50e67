using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelsaTra.Utils;

namespace BelsaTra.GarmeRix
{
	public class WPFTextBox : TextBox
	{
		public WPFTextBox()
		{
			GotFocus += WPFTextBox_GotFocus;
			LostFocus += WPFTextBox_LostFocus;
		}

		/// <summary>
		/// On touch devices the keyboard launcher runs only when no "osk" process is running, so
		/// focus moving between boxes does not start a second keyboard. A failed start is ignored.
		/// </summary>
		private void WPFTextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			if (!GenUtils.IsTouchDevice()) return;
			
			Process[] processes = Process.GetProcessesByName("osk");
			
			if (processes.Any()) return;
			
			string fileName = "StartKbd.exe";
			try
			{
				// Disposed at once, so the handle of the started process is not held.
				Process started = Process.Start(fileName);
				if (started != null)
				{
					started.Dispose();
				}
			}
			catch (System.Exception)
			{
			}
		}

		private void WPFTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			if (!GenUtils.IsTouchDevice()) return;
			
			// Focus passing to another WPFTextBox keeps the on-screen keyboard open; otherwise
			// both the "tabtip" and "osk" processes are killed.
			if (Keyboard.FocusedElement is WPFTextBox) return;
			
			Process[] processes = Process.GetProcessesByName("tabtip");
			
			foreach (Process process in processes)
			{
				// A keyboard that has exited, or runs elevated, cannot be killed; it is left alone.
				try
				{
					process.Kill();
				}
				catch (System.Exception)
				{
				}
			}
			
			processes = Process.GetProcessesByName("osk");
			
			foreach (Process process in processes)
			{
				try
				{
					process.Kill();
				}
				catch (System.Exception)
				{
				}
			}
		}
	}
}
