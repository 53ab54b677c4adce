/*
 * Shows a device's name and type and a pair of storage bars whose widths come from TotalSpace and
 * FreeSpace. Assigning either space through its CLR property recomputes both widths, setting the
 * total bar to BarMaxWidth when total is positive and scaling the free bar against it. The
 * constructor sets fixed name and type text and both widths to the full bar length without
 * recomputing, so until a space property is assigned the bars do not reflect the 1,000,000 and
 * 600,000 space defaults.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for DeviceInfo.xaml
    /// </summary>
    public sealed partial class DeviceInfo : UserControl
    {

        public static readonly DependencyProperty DeviceNameProperty =
            DependencyProperty.Register("DeviceName", typeof(string), typeof(DeviceInfo), null);

        public static readonly DependencyProperty DeviceTypeProperty =
            DependencyProperty.Register("DeviceType", typeof(string), typeof(DeviceInfo), null);

        public static readonly DependencyProperty TotalSpaceProperty =
            DependencyProperty.Register("TotalSpace", typeof(long), typeof(DeviceInfo), new PropertyMetadata(1000000L));

        public static readonly DependencyProperty FreeSpaceProperty =
            DependencyProperty.Register("FreeSpace", typeof(long), typeof(DeviceInfo), new PropertyMetadata(600000L));

        public static readonly DependencyProperty TotalSpaceWidthProperty =
            DependencyProperty.Register("TotalSpaceWidth", typeof(double), typeof(DeviceInfo), new PropertyMetadata(500.0d));

        public static readonly DependencyProperty FreeSpaceWidthProperty =
            DependencyProperty.Register("FreeSpaceWidth", typeof(double), typeof(DeviceInfo), new PropertyMetadata(200.0d));

        /// <summary>
        /// Full length of the total bar and the scale that free space is measured against; a
        /// changed value takes effect on the next recompute.
        /// </summary>
        private double BarMaxWidth = 700.0d;

        public DeviceInfo()
        {
            this.InitializeComponent();

            this.DeviceName = "My iPhone";
            this.DeviceType = "iPhone XS Max";
            // Replaces the metadata defaults of 500 and 200, so both bars start at full length.
            this.TotalSpaceWidth = this.BarMaxWidth;
            this.FreeSpaceWidth = this.BarMaxWidth;
        }

        public string DeviceName
        {
            get => (string)this.GetValue(DeviceNameProperty);
            set => this.SetValue(DeviceNameProperty, value);
        }

        public string DeviceType
        {
            get => (string)this.GetValue(DeviceTypeProperty);
            set => this.SetValue(DeviceTypeProperty, value);
        }

        public long TotalSpace
        {
            get => (long)this.GetValue(TotalSpaceProperty);
            set
            {
                // A WPF binding sets the value through SetValue directly and skips this setter, so
                // a bound TotalSpace or FreeSpace does not recompute the widths.
                this.SetValue(TotalSpaceProperty, value);
                this.UpdateBarWidths();
            }
        }

        public long FreeSpace
        {
            get => (long)this.GetValue(FreeSpaceProperty);
            set
            {
                this.SetValue(FreeSpaceProperty, value);
                this.UpdateBarWidths();
            }
        }

        private void UpdateBarWidths()
        {
            long total = this.TotalSpace;
            long free = this.FreeSpace;

            // Only the width calculation is clamped, on a local copy, so the stored TotalSpace
            // keeps the value as given. The clamp keeps the total bar from being shorter than the
            // free bar.
            if (total < free)
            {
                total = free;
            }

            // Multiplying a long by a double gives a double with no integer truncation. For
            // example, TotalSpace 1,400,000 with FreeSpace 700,000 gives widths 700 and 350.
            this.TotalSpaceWidth = total > 0 ? this.BarMaxWidth : 0.0d;
            // The total > 0 check avoids dividing by zero; with both spaces 0, each width is 0.
            this.FreeSpaceWidth = total > 0 ? free * this.BarMaxWidth / total : 0.0d;
        }

        public double TotalSpaceWidth
        {
            get => (double)this.GetValue(TotalSpaceWidthProperty);
            set => this.SetValue(TotalSpaceWidthProperty, value);
        }

        public double FreeSpaceWidth
        {
            get => (double)this.GetValue(FreeSpaceWidthProperty);
            set => this.SetValue(FreeSpaceWidthProperty, value);
        }
    }
}
