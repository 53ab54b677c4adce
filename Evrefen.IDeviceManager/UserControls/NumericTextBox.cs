/*
 * Restricts a WPF TextBox to digit keys. It marks every other key as handled before the box sees
 * it, except Backspace and Delete.
 */
using System.Windows.Input;
using Key = System.Windows.Input.Key;

namespace Evrefen.iDeviceManager.UserControls
{
    public class NumericTextBox : System.Windows.Controls.TextBox
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                return;
            }
            var key = (int)e.Key;
            // In the WPF Key enum, 34–43 are D0–D9 and 74–83 are NumPad0–NumPad9.
            if ((key >= 34 && key <= 43) || (key >= 74 && key <= 83))
            {
                return;
            }

            e.Handled = true;
        }
    }
}
