// Stand-in for TD.SandBar.ContextMenuBarItem: a menu that is only shown as a context menu
// (attached with MenuBar.SetSandBarMenu).
namespace TD.SandBar
{
    public class ContextMenuBarItem : MenuBarItem
    {
    }
}
