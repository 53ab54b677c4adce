/*
 * Wraps an inner slider, ZoomSlider, with zoom-in and zoom-out buttons that move it by one
 * TickFrequency step and then raise a bubbling Changed event. All three handlers read and write
 * ZoomSlider's own Value, TickFrequency, Minimum and Maximum. The event arguments carry an old and
 * a new value; the old value is derived from the new one rather than remembered.
 */
using System.Windows;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class SliderEx
    {
        #region DependencyProperties

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(SliderEx), new PropertyMetadata(100.0));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(SliderEx), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(SliderEx), new PropertyMetadata(0.0));
        public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register(nameof(TickFrequency), typeof(double), typeof(SliderEx), new PropertyMetadata(10.0));
        #endregion

        #region RoutedEvents

        /// <summary>
        /// Raised with RoutedPropertyChangedEventArgs&lt;double&gt;, so handlers can read OldValue
        /// and NewValue from the arguments.
        /// </summary>
        public static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent(nameof(Changed), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(SliderEx));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Changed
        {
            add { AddHandler(ChangedEvent, value); }
            remove { RemoveHandler(ChangedEvent, value); }
        }

        #endregion

        #region Properties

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

        public double TickFrequency
        {
            get => (double)GetValue(TickFrequencyProperty);
            set => SetValue(TickFrequencyProperty, value);
        }

        #endregion

        public SliderEx()
        {
            InitializeComponent();
        }

        #region Events

        private void ZoomIn_OnClick(object sender, RoutedEventArgs e)
        {
            // The test is strict. For example, with Value 90, TickFrequency 10 and Maximum 100,
            // 100 < 100 fails, so the button cannot step onto Maximum itself.
            if (this.ZoomSlider.Value + this.ZoomSlider.TickFrequency < this.ZoomSlider.Maximum)
            {
                this.ZoomSlider.Value += this.ZoomSlider.TickFrequency;
                // The old value is rebuilt by subtracting one step from the new value; with 40 and
                // 10 the event reports 40 to 50.
                RoutedPropertyChangedEventArgs<double> eventArgs = new RoutedPropertyChangedEventArgs<double>(this.ZoomSlider.Value - this.ZoomSlider.TickFrequency, this.ZoomSlider.Value, ChangedEvent);
                RaiseEvent(eventArgs);
            }
        }

        private void ZoomOut_OnClick(object sender, RoutedEventArgs e)
        {
            // The test is strict. For example, with Value 10, TickFrequency 10 and Minimum 0, 0 >
            // 0 fails, so the button cannot step onto Minimum itself.
            if (this.ZoomSlider.Value - this.ZoomSlider.TickFrequency > this.ZoomSlider.Minimum)
            {
                this.ZoomSlider.Value -= this.ZoomSlider.TickFrequency;
                // The old value is rebuilt by adding one step back, mirroring the zoom-in case.
                RoutedPropertyChangedEventArgs<double> eventArgs = new RoutedPropertyChangedEventArgs<double>(this.ZoomSlider.Value + this.ZoomSlider.TickFrequency, this.ZoomSlider.Value, ChangedEvent);
                RaiseEvent(eventArgs);
            }
        }

        private void ZoomSlider_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.ZoomSlider.Value >= this.ZoomSlider.Minimum && this.ZoomSlider.Value <= this.ZoomSlider.Maximum)
            {
                // After a drag, the real starting value is not tracked, so OldValue is reported as
                // one step below the current value, whatever the drag distance was.
                RoutedPropertyChangedEventArgs<double> eventArgs = new RoutedPropertyChangedEventArgs<double>(this.ZoomSlider.Value - this.ZoomSlider.TickFrequency, this.ZoomSlider.Value, ChangedEvent);
                RaiseEvent(eventArgs);
            }
        }

        #endregion
    }
}
