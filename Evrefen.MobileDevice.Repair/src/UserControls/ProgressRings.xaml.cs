/*
 * Code-behind for a ring progress control whose dependency properties drive storyboards kept in
 * its resources. Setting InfinityProgress to true resets Value to zero and starts
 * AutoProgressStoryboard at SpeedRatio. Setting it to false raises that storyboard's speed to 6
 * and records a stop request; once Value reaches 100, ValueChangedCallback stops the storyboard
 * and sets Value to Maximum. IconAnimation starts or stops PulseStoryboard. Exceptions in the
 * auto-progress callbacks are logged through an ILogging resolved from the shared container.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using FontAwesome.WPF;
using Evrefen.MobileDevice.Repair.MVVM;
using Unity;

namespace Evrefen.MobileDevice.Repair.UserControls
{
    /// <summary>
    /// Interaction logic for ProgressRings.xaml
    /// </summary>
    public sealed partial class ProgressRings
    {
        /// <summary>
        ///     Identifies the <see cref="Maximum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(ProgressRings),
            new PropertyMetadata(100.0));
        /// <summary>
        ///     Identifies the <see cref="Minimum" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(ProgressRings),
            new PropertyMetadata(0.0));

        /// <summary>
        ///     Identifies the <see cref="Value" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(ProgressRings), 
            new PropertyMetadata(0.0, ValueChangedCallback));

        public static readonly DependencyProperty ProgressIconProperty = DependencyProperty.Register(nameof(ProgressIcon), typeof(FontAwesomeIcon),
            typeof(ProgressRings), new PropertyMetadata(FontAwesomeIcon.None));

        /// <summary>
        /// The metadata default is 0, but the constructor sets 200.
        /// </summary>
        public static readonly DependencyProperty ProgressRingSizeProperty = DependencyProperty.Register(nameof(ProgressRingSize), typeof(double),
            typeof(ProgressRings), new PropertyMetadata(0.0));

        public static readonly DependencyProperty IconAnimationProperty = DependencyProperty.Register(nameof(IconAnimation), typeof(bool), typeof(ProgressRings),
            new PropertyMetadata(false, IconAnimationChangedCallback));

        public static readonly DependencyProperty InfinityProgressProperty = DependencyProperty.Register(nameof(InfinityProgress), typeof(bool),
            typeof(ProgressRings), new PropertyMetadata(false, InfinityProgressChangedCallback));

        /// <summary>
        /// This is read only when the auto-progress storyboard starts; its change callback is
        /// empty, so a new value takes effect at the next start.
        /// </summary>
        public static readonly DependencyProperty SpeedRatioProperty = DependencyProperty.Register(nameof(SpeedRatio), typeof(double), typeof(ProgressRings),
            new PropertyMetadata(2.0, PropertyChangedCallback));

        /// <summary>
        /// This is static, so every ProgressRings instance shares it: a stop request set by one
        /// control is used up by whichever control's Value next reaches 100.
        /// </summary>
        private static bool _autoProgressStopRequested;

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

        public FontAwesomeIcon ProgressIcon
        {
            get => (FontAwesomeIcon)GetValue(ProgressIconProperty);
            set => SetValue(ProgressIconProperty, value);
        }

        public double ProgressRingSize
        {
            get => (double)GetValue(ProgressRingSizeProperty);
            set => SetValue(ProgressRingSizeProperty, value);
        }

        public bool IconAnimation
        {
            get => (bool)GetValue(IconAnimationProperty);
            set => SetValue(IconAnimationProperty, value);
        }

        public bool InfinityProgress
        {
            get => (bool)GetValue(InfinityProgressProperty);
            set => SetValue(InfinityProgressProperty, value);
        }

        public double SpeedRatio
        {
            get => (double)GetValue(SpeedRatioProperty);
            set => SetValue(SpeedRatioProperty, value);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProgressRings" /> class.
        /// </summary>
        public ProgressRings()
        {
            InitializeComponent();
            // This is a local value, so it replaces the metadata default of 0 until the property
            // is set elsewhere.
            ProgressRingSize = 200.0;
        }

        private static void ValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The check compares with the literal 100, not with Maximum, and any smaller value
            // returns at once.
            if (d == null || (double)e.NewValue < 100)
                return;
            try
            {
                // With no pending stop request, reaching 100 changes nothing and the storyboard is
                // left running.
                if (!ProgressRings._autoProgressStopRequested)
                    return;
                ProgressRings._autoProgressStopRequested = false;
                ProgressRings.GetResource<Storyboard>(d, "AutoProgressStoryboard").Stop();
                // Setting Value here runs this callback again, so the flag must already be cleared
                // above; otherwise the storyboard would be stopped a second time.
                d.SetValue(ValueProperty, (double)d.GetValue(MaximumProperty));
            }
            catch (Exception ex)
            {
                // The logger comes from ViewModelLocator's container, which is the one IoC leaves
                // null when the executable is not found.
                ViewModelLocator.UnityContainer.Resolve<Evrefen.Diagnostics.ILogging>(Array.Empty<Unity.Resolution.ResolverOverride>()).Error(ex);
            }
        }

        private static void IconAnimationChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
                return;
            // A missing key gives null from Resources, so the method then returns without doing
            // anything.
            Storyboard resource = ProgressRings.GetResource<Storyboard>(d, "PulseStoryboard");
            if (resource == null)
                return;
            if ((bool)e.NewValue)
                resource.Begin();
            else
                resource.Stop();
        }

        private static void InfinityProgressChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
                return;
            try
            {
                Storyboard resource = ProgressRings.GetResource<Storyboard>(d, "AutoProgressStoryboard");
                if (resource == null)
                    return;
                // The flag is the inverse of the new value: false records a stop request and true
                // clears any pending one.
                ProgressRings._autoProgressStopRequested = !(bool)e.NewValue;
                // Stopping is not done here; only the speed goes up to 6, and the actual stop
                // happens in ValueChangedCallback.
                if (!ProgressRings._autoProgressStopRequested)
                {
                    // Value goes back to 0 before Begin so each run starts from an empty ring.
                    d.SetValue(ValueProperty, 0.0);
                    resource.SetSpeedRatio((double)d.GetValue(SpeedRatioProperty));
                    resource.Begin();
                }
                else
                    resource.SetSpeedRatio(6.0);
            }
            catch (Exception ex)
            {
                ViewModelLocator.UnityContainer.Resolve<Evrefen.Diagnostics.ILogging>(Array.Empty<Unity.Resolution.ResolverOverride>()).Error(ex);
            }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns default for a null d; the cast throws if d is not a ProgressRings or if the
        /// resource has another type.
        /// </summary>
        private static T GetResource<T>(DependencyObject d, string key)
        {
            if (d == null)
                return default;
            return (T)((ProgressRings)d).Resources[key];
        }
    }
}
