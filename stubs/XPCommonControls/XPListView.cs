// Stand-in for XPCommonControls.XPListView: the XP list view of this library, the same control
// as the SteepValley stand-in's (callers in Evrefen.Visio import the namespace only).
namespace XPCommonControls
{
    public class XPListView : SteepValley.Windows.Forms.XPListView
    {
    }
}
