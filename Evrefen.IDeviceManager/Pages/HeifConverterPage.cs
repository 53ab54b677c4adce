using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Evrefen.App;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.Media;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for HeifConverterPage.xaml
    /// </summary>
    public partial class HeifConverterPage : Page
    {
        /// <summary>
        /// The page converts the HEIC/HEIF files dropped on it (or found in dropped folders) to JPG files beside
        /// them, with the converter the photos page uses; ConvertDelayingPanel shows while it runs.
        /// </summary>
        public HeifConverterPage()
        {
            this.InitializeComponent();
        }

        private async void HeifConverterPage_OnDrop(object sender, DragEventArgs e)
        {
            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] filePaths))
            {
                return;
            }

            var converter = ViewModelLocator.UnityContainer.Resolve<IHighEfficiencyImageFileConverter>();
            ConvertDelayingPanel.Visibility = Visibility.Visible;
            try
            {
                await Task.Run(() =>
                {
                    foreach (var file in FileProcessingSelector.GetSupportedFiles(filePaths, SupportedFiles.HighEfficiencyImageFormats))
                    {
                        converter.ToJpg(file, Path.ChangeExtension(file, FileExtensions.JpgFileExtension));
                    }
                });
            }
            catch (Exception ex)
            {
                ViewModelLocator.UnityContainer.Resolve<ILogging>().Error(ex);
            }
            finally
            {
                ConvertDelayingPanel.Visibility = Visibility.Collapsed;
            }
        }
    }
}
