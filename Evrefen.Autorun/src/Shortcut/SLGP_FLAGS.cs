using System;

namespace Evrefen.Autorun.Shortcut
{
/// <summary>
/// Bits may be combined with a bitwise OR when asking for a shortcut's target path.
/// </summary>
[Flags]
public enum SLGP_FLAGS
{
/// <summary>Retrieves the standard short (8.3 format) file name</summary>
SLGP_SHORTPATH = 0x1,
/// <summary>Retrieves the Universal Naming Convention (UNC) path name of the file</summary>
SLGP_UNCPRIORITY = 0x2,
/// <summary>
/// Asks for the path as stored, without expanding environment variables.
/// </summary>
SLGP_RAWPATH = 0x4
}
}
