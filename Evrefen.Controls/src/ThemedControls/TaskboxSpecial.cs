using System.ComponentModel;

namespace Evrefen.Controls.ThemedControls
{
    /// <summary>
    /// Taskbox variant used by the device-manager panes; behaves as Taskbox.
    /// </summary>
    [ToolboxItem(true)]
    public class TaskboxSpecial : Taskbox
    {
    }
}
