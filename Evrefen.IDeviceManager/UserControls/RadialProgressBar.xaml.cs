using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for RadialProgressBar.xaml
    /// </summary>
    public partial class RadialProgressBar : IComponentConnector
    {
        #region Dependency Properties
        /// <summary>
        /// Maximum value for RadialProgressBar.  
        /// Defaults to 100.0.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(
                "Maximum",
                typeof(double),
                typeof(RadialProgressBar),
                new PropertyMetadata(100.0));

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public double Maximum
        {
            // Maximum and Minimum are stored as given. Nothing here checks that Minimum is below
            // Maximum.
            get => (double) GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Minimum value for RadialProgressBar.  
        /// Defaults to 0.0.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(
                "Minimum",
                typeof(double),
                typeof(RadialProgressBar),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public double Minimum
        {
            get => (double) GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        /// <summary>
        /// ValueProperty property definition.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(double),
                typeof(RadialProgressBar),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            // No change callback or coercion is registered, so this class does not clamp Value to
            // the Minimum..Maximum range.
            get => (double) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// ProgressVisibility property definition.
        /// </summary>
        public static readonly DependencyProperty ProgressVisibilityProperty =
            DependencyProperty.Register(
                "ProgressVisibility",
                typeof(Visibility),
                typeof(RadialProgressBar),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets the progress visibility.
        /// </summary>
        /// <value>The progress visibility.</value>
        public Visibility ProgressVisibility
        {
            get => (Visibility) GetValue(ProgressVisibilityProperty);
            set => SetValue(ProgressVisibilityProperty, value);
        }

        #endregion Dependency Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Evrefen.iDeviceManager.UserControls.RadialProgressBar"/> class.
        /// </summary>
        public RadialProgressBar()
        {
            InitializeComponent();

            // Gives a default 60 by 60 size as local values. Height or Width attributes on the
            // using element are applied after the constructor and replace them.
            Height = 60;
            Width = 60;
        }
    }
}
