/*
 * Pairs a ribbon ColorScheme with a localized display name. The name is recomputed whenever the
 * scheme changes, through the constructor or the Value setter, so the two never drift apart.
 */
using Evrefen.Controls.Forms.Themes;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP
{
    public class RibbonStyles
    {
        private string _Name;
        private ColorScheme _Value;

        public string Name
        {
            get { return _Name; }
        }

        public ColorScheme Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                // Name has no setter of its own, so this call is the only thing that keeps it in
                // step with Value.
                SetNameAndValue();
            }
        }

        public RibbonStyles(ColorScheme colorScheme)
        {
            _Value = colorScheme;
            SetNameAndValue();
        }

        private void SetNameAndValue()
        {
            switch (_Value)
            {
                case ColorScheme.Orange:
                    _Name = strings.RibbonStyleOrange;
                    break;
                case ColorScheme.Blue:
                    _Name = strings.RibbonStyleBlue;
                    break;
                case ColorScheme.Black:
                // Every value other than Orange and Blue, including undeclared numeric casts,
                // falls through to the black name.
                default:
                    _Name = strings.RibbonStyleBlack;
                    break;
            }
        }
    }
}
