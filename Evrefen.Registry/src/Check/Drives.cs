/*
 * Classifies a drive by calling the Win32 GetDriveType function through P/Invoke and mapping its
 * numeric code onto a small enum, with Fixed as the default for anything else.
 */
using System.Runtime.InteropServices;

namespace Evrefen.Registry.Check
{
    internal class Drives
    {
        [DllImport("kernel32.dll")]
        static extern uint GetDriveType(string driveLetter);

        /// <summary>
        /// The member values match the Win32 drive-type codes, so the native result compares
        /// directly against them.
        /// </summary>
        internal enum DriveType : byte
        {
            Removable = 2,
            Fixed = 3,
            RemoteDisk = 4,
            CD = 5,
            RAMDisk = 6
        }

        /// <summary>
        /// Each comparison makes its own native call, and any code outside 2–6, such as 0 or 1,
        /// falls through to Fixed.
        /// </summary>
        internal static DriveType GetType(string drive)
        {
            try
            {
                if (GetDriveType(drive) == 5)
                    return DriveType.CD;
                if (GetDriveType(drive) == 3)
                    return DriveType.Fixed;
                if (GetDriveType(drive) == 2)
                    return DriveType.Removable;
                if (GetDriveType(drive) == 4)
                    return DriveType.RemoteDisk;
                if (GetDriveType(drive) == 6)
                    return DriveType.RAMDisk;
                else return DriveType.Fixed;
            }
            catch
            {
                // If the native call throws, for example when kernel32 cannot be loaded, Fixed is
                // returned, so callers never see the exception.
                return DriveType.Fixed;
            }
        }
    }
}
