using System.Windows.Controls;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// The folder trail of the online storage pages: one item per folder from the root down, laid
    /// out in a row (the pages read the last item as the current folder).
    /// </summary>
    public class Breadcrumb : ItemsControl
    {
        public Breadcrumb()
        {
            ItemsPanel = new ItemsPanelTemplate(new System.Windows.FrameworkElementFactory(typeof(StackPanel)) { });
            ItemsPanel.VisualTree.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        }
    }
}
