// Stand-in for TD.SandBar.ItemMergeAction (menu merging of MDI children); only stored here.
namespace TD.SandBar
{
    public enum ItemMergeAction
    {
        None,
        Add,
        Append,
        Insert,
        Merge,
        Remove,
        Replace
    }
}
