// Stand-in for SteepValley.Windows.Forms.BalloonTipAPI: the icon kinds of a balloon tip.
namespace SteepValley.Windows.Forms
{
    public static class BalloonTipAPI
    {
        public enum ToolTipIcon
        {
            None = 0,
            Info = 1,
            Warning = 2,
            Error = 3
        }
    }
}
