// Stand-in for TD.SandBar.ToolBarLayout: how a ContainerBar flows its content.
namespace TD.SandBar
{
    public enum ToolBarLayout
    {
        Horizontal,
        Vertical
    }
}
