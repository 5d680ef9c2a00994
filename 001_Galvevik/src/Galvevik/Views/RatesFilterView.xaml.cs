/*
 * Input handling for a filter panel's text boxes: a steps box limited to whole numbers up to
 * MaxSteps, and level boxes limited to four typed digits and clamped to 0–1000 when focus leaves.
 * Preview handlers refuse keys or characters before they reach the text, and focus handlers tidy
 * the value afterwards, with an emptied box reset to "0". FreezeFilters is shared by the selection
 * and checkbox handlers, which return early while it is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galvevik.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for RatesFilterView.xaml
    /// </summary>
    public partial class RatesFilterView : UserControl
    {
        /// <summary>
        /// Upper bound for the steps box, and also the value FilterSteps_PreviewKeyDown writes back
        /// into it.
        /// </summary>
        private int MaxSteps;

        /// <summary>
        /// While true, the selection handlers return at once; FilterCheckbox_Checked clears it.
        /// </summary>
        private bool FreezeFilters = false;
        public RatesFilterView()
        {
            InitializeComponent();
            // At most 10 filter steps; a typed 0 that would leave a leading zero is refused, so 0 to
            // 10 can be typed.
            MaxSteps = 10;
        }

        /// <summary>
        /// Gives keyboard focus to the clicked label; the sender has to be a Label for the cast.
        /// </summary>
        private void txFilterSteps_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            (sender as Label).Focus();
        }

        private void FilterLevel_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Once the box holds five or more characters, every key press is swallowed; typed
            // digits are already capped at four by TextBox_PreviewTextInput.
            if (tb.Text.Length > 4)
            {
                //Limits filter value to 4 digits
                e.Handled = true;
            }
        }

        private void FilterSteps_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // With two or more characters, e.g. "10", the next key resets the text to MaxSteps and
            // is swallowed.
            if (tb.Text.Length > 1)
            {
                tb.Text = MaxSteps.ToString();
                e.Handled = true;
            }
        }

        private void txFilterSteps_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // The text as it would read with the typed character in place of the selection, e.g.
            // "1" then "2" gives 12, and "7" typed over the selected "5" gives 7.
            string text = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength).Insert(tb.SelectionStart, e.Text);
            // A "0" that would start a longer text, e.g. typed before "5" giving "05", is refused,
            // while "0" after "1" giving "10" passes this check.
            if (text.Length > 1 && e.Text == "0" && text.StartsWith("0"))
            {
                e.Handled = true;
            }
            // The check below still runs after a refusal, and it also refuses any text that is not
            // a whole number.
            int steps;
            // 12 is rejected when MaxSteps is below 12.
            if (!int.TryParse(text, out steps) || steps > MaxSteps)
            {
                e.Handled = true;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            int num;
            // e.Text is the typed character, so letters and signs fail to parse and are dropped.
            if (!int.TryParse(e.Text, out num))
            {
                e.Handled = true;
                return;
            }

            // Counts the current text whatever is selected, so at four characters even typing over
            // a selection is refused.
            if (textBox.Text.Length >= 4)
            {
                e.Handled = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Leaving the box blank gives 0.
            if (textBox.Text == "")
            {
                textBox.Text = "0";
            }
        }

        private void TxtFilterLevel_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            int value;
            // Clamping examples: "abc" becomes "0", "-3" becomes "0", "2500" becomes "1000";
            // values from 0 to 1000 stay as typed.
            if (!int.TryParse(textBox.Text, out value))
            {
                textBox.Text = "0";
                return;
            }
            if (value < 0)
            {
                textBox.Text = "0";
                return;
            }
            if (value > 1000)
            {
                textBox.Text = "1000";
                return;
            }
        }

        private void TxFilterSteps_GotFocus(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Selecting all lets the next digit replace the whole value.
            tb.SelectAll();
        }

        #region TempLive
        private void SelectionStatusChanged(object sender, EventArgs e)
        {
            if (FreezeFilters)
            {
                return;
            }
        }

        private void ThresholdRateValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FreezeFilters)
            {
                return;
            }
        }

        private void FilterCheckbox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The first check while frozen clears the flag and is itself ignored, so later events
            // are handled again.
            if (FreezeFilters)
            {
                FreezeFilters = false;
                return;
            }
        }
        #endregion
    }
}
