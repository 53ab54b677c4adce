/*
 * Search box that remembers its width once loaded and restores that width when the search button
 * is clicked; the click also focuses the text field. Every text change in SearchBox is copied into
 * SearchText, so a binding can follow typing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evrefen.iDeviceManager.UserControls
{
    public sealed partial class CollapsibleSearchBox
    {

        #region [Dependency properties]

        public static readonly DependencyProperty CollapseWidthProperty = DependencyProperty.Register(
            "CollapseWidth",
            typeof(double),
            typeof(CollapsibleSearchBox), new PropertyMetadata((double) 0));

        public double CollapseWidth
        {
            get => (double) GetValue(CollapseWidthProperty);
            set => SetValue(CollapseWidthProperty, value);
        }

        /// <summary>
        /// Starts at 32 but is replaced on Loaded. If Width was never set, it then holds NaN, and
        /// restoring that gives automatic sizing.
        /// </summary>
        private double RequestedWidth = 32;

        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            "SearchText",
            typeof(string),
            typeof(CollapsibleSearchBox), new PropertyMetadata(null));

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        #endregion

        #region Constructor

        public CollapsibleSearchBox()
        {
            InitializeComponent();

            this.Loaded += CollapsibleSearchBox_Loaded;

            // Copying is one-way: setting SearchText from outside does not update SearchBox.
            SearchBox.TextChanged += (sender, args) =>
            {
                SearchText = SearchBox.Text;
            };
        }

        private void CollapsibleSearchBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Captured once per load, so later width changes before a click are what the button
            // restores.
            RequestedWidth = Width;
        }

        #endregion

        #region On Events
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            Width = RequestedWidth;
            SearchBox?.Focus();
        }

        #endregion
    }
}
