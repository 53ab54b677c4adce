/*
 * Declares two serializable byte-backed enums: optimization levels from Standard through Turbo
 * plus User, and categories such as General, Security, Privacy and Background.
 */
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.Tweak
{
    [System.Serializable]
    public enum OptimizeMode : byte
    {
        Standard,
        Moderate,
        Optimal,
        Turbo,
        User
    }

    [System.Serializable]
    public enum IETweakType : byte
    {
        NoBrowserOptions,
        General,
        Security,
        BrowserTitle,
        Content,
        Connection,
        Advanced,
        Privacy,
        Programs,
        MenueAndOther,
        Background
    }
}
