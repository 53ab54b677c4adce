// Stand-in for Xceed.Wpf.Toolkit.RangeSlider: two values in Minimum..Maximum with change events, shown as two sliders.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public class RangeSlider : StackPanel
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RangeSlider), new PropertyMetadata(0d));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RangeSlider), new PropertyMetadata(100d));
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register(nameof(LowerValue), typeof(double), typeof(RangeSlider),
            new PropertyMetadata(0d, (d, e) => ((RangeSlider)d).RaiseEvent(new RoutedEventArgs(LowerValueChangedEvent))));
        public static readonly DependencyProperty HigherValueProperty = DependencyProperty.Register(nameof(HigherValue), typeof(double), typeof(RangeSlider),
            new PropertyMetadata(0d, (d, e) => ((RangeSlider)d).RaiseEvent(new RoutedEventArgs(HigherValueChangedEvent))));

        public static readonly RoutedEvent LowerValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(LowerValueChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RangeSlider));
        public static readonly RoutedEvent HigherValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(HigherValueChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RangeSlider));

        public RangeSlider()
        {
            Children.Add(Bind(new Slider(), LowerValueProperty));
            Children.Add(Bind(new Slider(), HigherValueProperty));
        }

        private Slider Bind(Slider slider, DependencyProperty value)
        {
            slider.SetBinding(RangeBase.MinimumProperty, new System.Windows.Data.Binding(nameof(Minimum)) { Source = this });
            slider.SetBinding(RangeBase.MaximumProperty, new System.Windows.Data.Binding(nameof(Maximum)) { Source = this });
            slider.SetBinding(RangeBase.ValueProperty, new System.Windows.Data.Binding(value.Name) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            return slider;
        }

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double LowerValue { get => (double)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public double HigherValue { get => (double)GetValue(HigherValueProperty); set => SetValue(HigherValueProperty, value); }

        public event RoutedEventHandler LowerValueChanged { add => AddHandler(LowerValueChangedEvent, value); remove => RemoveHandler(LowerValueChangedEvent, value); }
        public event RoutedEventHandler HigherValueChanged { add => AddHandler(HigherValueChangedEvent, value); remove => RemoveHandler(HigherValueChangedEvent, value); }
    }
}
