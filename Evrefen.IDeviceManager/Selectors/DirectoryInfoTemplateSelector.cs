/*
 * Picks a tree template for a DirectoryInfoModel item: the open-folder template for the folder
 * named "/", and the closed-folder template for every other folder.
 */
namespace Evrefen.iDeviceManager.Selectors
{
    using System.Windows;
    using System.Windows.Controls;
    using Evrefen.iDeviceManager.Models;

    public class DirectoryInfoTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FolderClosedTemplate { get; set; }

        public DataTemplate FolderOpenTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A non-DirectoryInfoModel item makes this cast throw.
            var folder = (DirectoryInfoModel)item;
            if (string.Equals(folder.Name, "/"))
            {
                return FolderOpenTemplate;
            }

            return FolderClosedTemplate;
        }
    }
}
