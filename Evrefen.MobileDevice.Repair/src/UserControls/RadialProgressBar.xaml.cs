/*
 * Code-behind for a small round progress control. It declares Minimum, Maximum, Value and
 * ProgressVisibility as dependency properties for its XAML to bind to, and nothing in this class
 * reacts to their changes. The constructor fixes the control at 60 by 60 units.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evrefen.MobileDevice.Repair.UserControls
{
    /// <summary>
    /// Interaction logic for RadialProgressBar.xaml
    /// </summary>
    public partial class RadialProgressBar : UserControl
    {
        /// <summary>
        ///     Identifies the <see cref="Maximum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RadialProgressBar), new PropertyMetadata(100.0));
        /// <summary>
        ///     Identifies the <see cref="Minimum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RadialProgressBar), new PropertyMetadata(0.0));
        /// <summary>
        ///     Identifies the <see cref="Value" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(RadialProgressBar), new PropertyMetadata(0.0));

        /// <summary>
        /// Nothing coerces Minimum, Maximum and Value against each other, so Value can fall outside
        /// the range, and Minimum can even exceed Maximum.
        /// </summary>
        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Defaults to Visible. Because the type is Visibility, a boolean from a view model needs a
        /// converter such as BooleanToVisibilityConverter before it can be bound here.
        /// </summary>
        public static readonly DependencyProperty ProgressVisibilityProperty = DependencyProperty.Register(nameof(ProgressVisibility), typeof(Visibility), typeof(RadialProgressBar),
            new PropertyMetadata(Visibility.Visible));
        public Visibility ProgressVisibility
        {
            get => (Visibility)GetValue(ProgressVisibilityProperty);
            set => SetValue(ProgressVisibilityProperty, value);
        }

        public RadialProgressBar()
        {
            InitializeComponent();
            // These are set as local values after InitializeComponent, so they replace any size
            // from the control's own XAML root. A Height or Width given where the control is
            // placed is applied later and overrides them.
            Height = 60.0;
            Width = 60.0;
        }
    }
}
