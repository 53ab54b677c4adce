namespace Evrefen.Controls
{
    /// <summary>
    /// Enumerations of the XPButton.
    /// </summary>
    public class emunType
    {
        public enum BtnShape
        {
            Rectangle,
            Ellipse
        }

        public enum XPStyle
        {
            Default,
            Standard,
            Blue,
            OliveGreen,
            Silver
        }
    }
}
