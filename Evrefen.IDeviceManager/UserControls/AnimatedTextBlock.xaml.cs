/*
 * Shows a string in an inner text block and, when Text changes from a non-null value, plays a
 * fade-out storyboard, swaps in the new text once it completes, then plays a fade-in storyboard.
 * The first assignment, while the old value is still null, sets the inner text at once with no
 * animation. One completion handler per instance is kept in a field, so each change replaces the
 * handler of the previous change instead of adding to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    ///     Interaction logic for AnimatedTextBlock.xaml
    /// </summary>
    public sealed partial class AnimatedTextBlock : UserControl
    {
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(
            nameof(TextWrapping), typeof(TextWrapping), typeof(AnimatedTextBlock),
            new UIPropertyMetadata(TextWrapping.NoWrap));

        /// <summary>
        /// Defaults to null, which is what lets the first real assignment skip the fade in
        /// OnTextPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text),
            typeof(string), typeof(AnimatedTextBlock), new UIPropertyMetadata(null, OnTextPropertyChanged));

        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register(
            nameof(TextTrimming), typeof(TextTrimming), typeof(AnimatedTextBlock),
            new UIPropertyMetadata(System.Windows.TextTrimming.None));

        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register(
            nameof(TextAlignment), typeof(TextAlignment), typeof(AnimatedTextBlock),
            new UIPropertyMetadata(System.Windows.TextAlignment.Left));

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping) GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextTrimming TextTrimming
        {
            get => (TextTrimming) GetValue(TextTrimmingProperty);
            set => SetValue(TextTrimmingProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment) GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        /// <summary>
        /// Handler currently attached to the fade-out storyboard's Completed event. Keeping it lets
        /// the next change detach it first, so after two quick changes only the latest text is
        /// shown when the fade finishes.
        /// </summary>
        private EventHandler _fadeOutCompleted;

        public AnimatedTextBlock()
        {
            InitializeComponent();
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AnimatedTextBlock source)
            {
                // Captured by the completion lambda below, so the text is applied only after the
                // fade-out ends, not now.
                var newText = (string) e.NewValue;
                // A null old value means nothing is on screen yet, so there is nothing to fade
                // out.
                if (e.OldValue != null)
                {
                    Storyboard fadeOut = source.FindResource("FadeOutStoryboard") as Storyboard;
                    // Without this detach, every earlier change's lambda would also run on
                    // completion and overwrite the text in turn.
                    if (source._fadeOutCompleted != null) fadeOut.Completed -= source._fadeOutCompleted;
                    source._fadeOutCompleted = (sender, args) =>
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        source.InnerTextBlock.Text = newText;
                        Storyboard fadeIn = source.FindResource("FadeInStoryboard") as Storyboard;
                        fadeIn?.Begin();
                    };
                    fadeOut.Completed += source._fadeOutCompleted;
                    // Beginning the storyboard again restarts the fade even if a previous fade-out
                    // is still running.
                    fadeOut.Begin();
                }
                else
                {
                    // First value: shown directly, with no storyboard involved.
                    source.InnerTextBlock.Text = newText;
                }
            }
        }
    }
}
