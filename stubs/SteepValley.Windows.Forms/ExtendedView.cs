// Stand-in for SteepValley.Windows.Forms.ExtendedView: the XPListView views (WinForms View plus Tile).
namespace SteepValley.Windows.Forms
{
    public enum ExtendedView
    {
        LargeIcon = 0,
        Details = 1,
        SmallIcon = 2,
        List = 3,
        Tile = 4
    }
}
