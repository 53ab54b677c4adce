// Stand-in for WpfToolkit.Controls.VirtualizingWrapPanel: lays items out like a WrapPanel (all items realized).
using System.Windows.Controls;

namespace WpfToolkit.Controls
{
    public class VirtualizingWrapPanel : WrapPanel
    {
    }
}
