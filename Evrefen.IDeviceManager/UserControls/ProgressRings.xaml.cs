using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Unity;
using FontAwesome.WPF;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for ProgressRings.xaml
    /// </summary>
    public sealed partial class ProgressRings : IComponentConnector
    {
        #region Dependency properties
        /// <summary>
        /// Maximum value for ProgressRings.  
        /// Defaults to 100.0.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(
                "Maximum",
                typeof(double),
                typeof(ProgressRings),
                new PropertyMetadata(100.0));

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public double Maximum
        {
            get => (double) GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Minimum value for ProgressRings.  
        /// Defaults to 0.0.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
                DependencyProperty.Register(
                    "Minimum",
                    typeof(double),
                    typeof(ProgressRings),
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
                typeof(ProgressRings),
                new PropertyMetadata(0.0, ValueChangedCallback));

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get => (double) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// ProgressIcon property definition.
        /// </summary>
        public static readonly DependencyProperty ProgressIconProperty =
             DependencyProperty.Register(
                 "ProgressIcon",
                 typeof(FontAwesomeIcon),
                 typeof(ProgressRings),
                 new PropertyMetadata(FontAwesomeIcon.None));

        /// <summary>
        /// Gets or sets the progress icon.
        /// </summary>
        /// <value>The progress icon.</value>
        public FontAwesomeIcon ProgressIcon
        {
            get => (FontAwesomeIcon) GetValue(ProgressIconProperty);
            set => SetValue(ProgressIconProperty, value);
        }

        /// <summary>
        /// ProgressRingSize property definition.
        /// </summary>
        public static readonly DependencyProperty ProgressRingSizeProperty =
            DependencyProperty.Register(
                "ProgressRingSize",
                typeof(double),
                typeof(ProgressRings),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the size of the progress ring.
        /// </summary>
        /// <value>The size of the progress ring.</value>
        public double ProgressRingSize
        {
            get => (double) GetValue(ProgressRingSizeProperty);
            set => SetValue(ProgressRingSizeProperty, value);
        }

        /// <summary>
        /// IconAnimation property definition.
        /// Defaults to false.  When set to true the progress icon will perform a 
        /// looping pulse animation.
        /// </summary>
        public static readonly DependencyProperty IconAnimationProperty =
            DependencyProperty.Register(
                "IconAnimation",
                typeof(bool),
                typeof(ProgressRings),
                new PropertyMetadata(false, IconAnimationChangedCallback));

        /// <summary>
        /// Gets or sets a value indicating whether [icon animation].
        /// </summary>
        /// <value><c>true</c> if [icon animation]; otherwise, <c>false</c>.</value>
        public bool IconAnimation
        {
            get => (bool) GetValue(IconAnimationProperty);
            set => SetValue(IconAnimationProperty, value);
        }

        /// <summary>
        /// InfinityProgress property definition.
        /// Defaults to false.  When set to true progressring performs automated animation.
        /// </summary>
        public static readonly DependencyProperty InfinityProgressProperty =
            DependencyProperty.Register(
                "InfinityProgress",
                typeof(bool),
                typeof(ProgressRings),
                new PropertyMetadata(false, InfinityProgressChangedCallback));
        
        /// <summary>
        /// Gets or sets a value indicating whether [infinity progress].
        /// </summary>
        /// <value><c>true</c> if [infinity progress]; otherwise, <c>false</c>.</value>
        public bool InfinityProgress
        {
            get => (bool) GetValue(InfinityProgressProperty);
            set => SetValue(InfinityProgressProperty, value);
        }

        /// <summary>
        /// SpeedRatio property definition.
        /// The speed of the animation.
        /// Default: 2.
        /// </summary>
        public static readonly DependencyProperty SpeedRatioProperty =
             DependencyProperty.Register(
                 "SpeedRatio",
                 typeof(double),
                 typeof(ProgressRings),
                 new PropertyMetadata(2.0, PropertyChangedCallback));
                 
        /// <summary>
        /// Gets or sets the speed ratio.
        /// </summary>
        /// <value>The speed ratio.</value>
        public double SpeedRatio
        {
            get => (double) GetValue(SpeedRatioProperty);
            set => SetValue(SpeedRatioProperty, value);
        }
        #endregion Dependency properties

        /// <summary>
        /// Per instance, so each ProgressRings has its own flag. It is set when
        /// InfinityProgress turns off and cleared by ValueChangedCallback once the auto-progress
        /// storyboard has been stopped.
        /// </summary>
        private bool _autoProgressStopRequested;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ProgressRings"/> class.
        /// </summary>
        public ProgressRings()
        {
            InitializeComponent();
            // This is a local value set after InitializeComponent, so a ProgressRingSize attribute
            // on the using element, applied later, still replaces it. Without one the ring is 200,
            // not the registered default of 0.
            ProgressRingSize = 200;
        }
        
        /// <summary>
        /// Ends an endless run. It acts only when Value reaches 100 or more while a stop is
        /// pending, then stops the storyboard and pins Value to Maximum. Values below 100 return at
        /// once.
        /// </summary>
        private static void ValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null || (double)e.NewValue < 100)
            {
                return;
            }

            try
            {
                if (((ProgressRings) d)._autoProgressStopRequested)
                {
                    // Cleared before Value is written below, because that write re-enters this
                    // callback. With the flag already false, the nested call does nothing.
                    ((ProgressRings) d)._autoProgressStopRequested = false;

                    var storyboard = GetResource<Storyboard>(d, "AutoProgressStoryboard");

                    storyboard.Stop();
                    
                    // Stop releases the animated value, so Value is set to Maximum to leave the
                    // ring at its end value.
                    d.SetValue(ValueProperty, d.GetValue(MaximumProperty));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so they do not surface through the Value setter
                // or the animation driving it.
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(ex);
            }
        }

        /// <summary>
        /// Starts or stops the PulseStoryboard resource to match the new IconAnimation value. If
        /// the resource is missing, the icon stays still.
        /// </summary>
        private static void IconAnimationChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
            {
                return;
            }

            var storyboard = GetResource<Storyboard>(d, "PulseStoryboard");

            if (storyboard == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                storyboard.Begin();
            }
            else
            {
                storyboard.Stop();
            }
        }

        /// <summary>
        /// Turning this on resets Value to 0 and starts AutoProgressStoryboard at SpeedRatio.
        /// Turning it off does not stop the storyboard; it speeds the run to 6.0 and leaves the
        /// stop to ValueChangedCallback once Value reaches 100.
        /// </summary>
        private static void InfinityProgressChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d == null)
            {
                return;
            }

            try
            {
                var storyboard = GetResource<Storyboard>(d, "AutoProgressStoryboard");

                if (storyboard == null)
                {
                    return;
                }

                ((ProgressRings) d)._autoProgressStopRequested = !(bool) e.NewValue;

                if (!((ProgressRings) d)._autoProgressStopRequested)
                {
                    // Reset before Begin so a restart after an earlier run begins from empty.
                    d.SetValue(ValueProperty, (double) 0);

                    // SpeedRatio is read only here, when a run starts.
                    storyboard.SetSpeedRatio((double) d.GetValue(SpeedRatioProperty));
                    storyboard.Begin();
                }
                else
                {
                    // Plays the remaining run at ratio 6.0. For example, with the default
                    // SpeedRatio of 2, the rest runs three times as fast.
                    storyboard.SetSpeedRatio(6.0);
                }
            }
            catch (Exception ex)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(ex);
            }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Looks the key up in this control's own Resources. d is a ProgressRings because these
        /// callbacks are registered only on that type; a null d gives default(T).
        /// </summary>
        private static T GetResource<T>(DependencyObject d, string key)
        {
            return d == null ? default(T) : (T)((ProgressRings)d).Resources[key];
        }
    }
}
