using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Text box that takes only whole numbers, rejecting typed, pasted or dropped text that fails
    /// IsNumber.
    /// </summary>
    public class WPFNumberTextBox : WPFTextBox
    {
        static WPFNumberTextBox()
        {
            // replace pasted data that is not a valid number with empty text
            EventManager.RegisterClassHandler(typeof(WPFNumberTextBox), DataObject.PastingEvent, new DataObjectPastingEventHandler((sender, e) =>
            {
                WPFNumberTextBox textBox = sender as WPFNumberTextBox;
                if (textBox != null && !textBox.IsDataValid(e.DataObject))
                {
                    // Invalid pasted data is swapped for empty text instead of cancelling the
                    // paste.
                    DataObject d = new DataObject();
                    d.SetText(string.Empty);
                    e.DataObject = d;
                    e.Handled = false;
                }
            }));
        }

        public WPFNumberTextBox()
            : base()
        {
        }

        protected override void OnDrop(DragEventArgs e)
        {
            // prevent dropping invalid text
            e.Handled = !IsDataValid(e.Data);

            base.OnDrop(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // provide feedback if text is not accepted
            if (!IsDataValid(e.Data))
            {
                e.Handled = true;
                e.Effects = DragDropEffects.None;
            }

            base.OnDragOver(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // prevent the addition to the text box if it is not numeric
            e.Handled = !IsNumber(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool IsDataValid(IDataObject data)
        {
            bool result = false;
            if (data != null)
            {
                string text = data.GetData(DataFormats.Text) as string;
                // Missing or whitespace-only text is rejected before parsing.
                if (string.IsNullOrEmpty(text == null ? null : text.Trim()) == false)
                {
                    result = IsNumber(text);
                }
            }
            return result;
        }

        private bool IsNumber(string text)
        {

            int val = -1;
            if (int.TryParse(text, out val) && val >= 0)
            {
                // Zero is accepted only when the current text is a positive number that is not
                // fully selected and the zero goes after its first digit, so "1" can become "10"
                // but the text cannot start with or be replaced by "0".
                if (val == 0)
                {
                    int currentValue = -1;
                    if (int.TryParse(this.Text, out currentValue) && !this.SelectedText.Equals(this.Text) && currentValue > 0
                        && this.SelectionStart > 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return true;
            }
            else
                return false;

        }
    }
}
