using System.Windows.Controls;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for HeifConverterPage.xaml
    /// </summary>
    public partial class HeifConverterPage : Page
    {
        /// <summary>
        /// The page has no code-behind logic; all content comes from its XAML.
        /// </summary>
        public HeifConverterPage()
        {
            this.InitializeComponent();
        }
    }
}
