// Stand-in for TD.SandBar.MenuBarItem: a top-level menu of a MenuBar.
namespace TD.SandBar
{
    public class MenuBarItem : MenuButtonItem
    {
        public MenuBarItem()
        {
        }

        public MenuBarItem(string text)
            : base(text)
        {
        }
    }
}
