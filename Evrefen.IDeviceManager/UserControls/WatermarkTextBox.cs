using System.Windows;
using System.Windows.Controls;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// A text box that carries a hint text (Watermark) for its empty state.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(WatermarkTextBox), new PropertyMetadata(null));

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
    }
}
