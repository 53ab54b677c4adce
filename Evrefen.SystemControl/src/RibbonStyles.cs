/*
 * Pairs a ColorScheme with a display name read from the localized string resources, and rebuilds
 * that name each time the scheme is set, through either the constructor or the Value setter.
 */
using System;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl
{
    [Serializable()]
    public class RibbonStyles
    {
        private string _Name;
        public string Name { get { return this._Name; } }

        private ColorScheme _Value;
        public ColorScheme Value
        {
            get { return this._Value; }
            set
            {
                this._Value = value;
                // Recomputes Name so it never lags behind the new scheme.
                SetNameAndValue();
            }
        }

        public RibbonStyles(ColorScheme colorScheme)
        {
            this._Value = colorScheme;
            SetNameAndValue();
        }

        private void SetNameAndValue()
        {
            switch (this._Value)
            {
                case ColorScheme.Orange:
                    this._Name = strings.RibbonStyleOrange;
                    break;
                case ColorScheme.Blue:
                    this._Name = strings.RibbonStyleBue;
                    break;
                // Any scheme other than Orange or Blue, including undefined enum values, gets the
                // black style name.
                default:
                    this._Name = strings.RibbonStyleBlack;
                    break;
            }
        }
    }
}
