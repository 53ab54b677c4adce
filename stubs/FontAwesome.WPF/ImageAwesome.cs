// Stand-in for FontAwesome.WPF.ImageAwesome: shows the icon's name as text.
using System.Windows;
using System.Windows.Controls;

namespace FontAwesome.WPF
{
    public class ImageAwesome : Viewbox
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(FontAwesomeIcon), typeof(ImageAwesome),
            new PropertyMetadata(FontAwesomeIcon.None, (d, e) => ((ImageAwesome)d).Child = new TextBlock { Text = e.NewValue.ToString() }));

        public FontAwesomeIcon Icon
        {
            get => (FontAwesomeIcon)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Stored only here; FontAwesome.WPF rotates the image when true.
        /// </summary>
        public static readonly DependencyProperty SpinProperty = DependencyProperty.Register(nameof(Spin), typeof(bool), typeof(ImageAwesome), new PropertyMetadata(false));

        public bool Spin
        {
            get => (bool)GetValue(SpinProperty);
            set => SetValue(SpinProperty, value);
        }
    }
}
