/*
 * Static helpers for picking and describing a backup target: they format byte counts for display,
 * add a trailing backslash to paths, and check a drive or path. The drive checks look at the
 * frame's ready local drives first and then its network connections. Errors are traced and turned
 * into false or DriveType.Unknown, so callers never see an exception from them. The CD check works
 * on the two-character drive prefix and goes through the XPBurn component.
 */
using System;
using System.IO;
using System.Diagnostics;
using Evrefen.SysBackup.Resources;
using Evrefen.Controls;
using Evrefen.Common.WMI;
using Evrefen.Common;
using System.Security.Permissions;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SysBackup
{
    public class Helper
    {
        public static string FormatedSpace(long size)
        {
            // Convert.ToUInt64 throws OverflowException for a negative size, so callers must pass
            // zero or more.
            return Helper.FormatedSpace(System.Convert.ToUInt64(size));
        }

        /// <summary>
        /// Each bound sets both the divisor and the unit. For example, 5,000,000 is below
        /// 10,000,000, so it shows as 5,000,000/1024 ≈ 4,882.81 KB. 20,000,000 is divided by
        /// 1,024,000 and shows as ≈ 19.53 MB.
        /// </summary>
        public static string FormatedSpace(ulong size)
        {
            string result = string.Format("{0} {1}", 0.ToString("n"), strings.Kilobyte);

            double ds = 0;
            // Sizes under 100 show as zero kilobytes.
            if (size < 100)
            {
                return result;
            }
            // Sizes from 100 to 999 are rounded up to a flat 1 KB instead of being divided.
            if (size < 1000)
            {
                result = string.Format("{0} {1}", 1.ToString("n"), strings.Kilobyte);
            }
            else if (size < 10000000)
            {
                ds = System.Convert.ToDouble(size) / (1024);
                result = string.Format("{0} {1}", ds.ToString("n"), strings.Kilobyte);
            }
            else if (size < 10000000000)
            {
                ds = System.Convert.ToDouble(size) / (1024 * 1000);
                result = string.Format("{0} {1}", ds.ToString("n"), strings.Megabyte);
            }
            else
            {
                // The product 1,024,000,000 is still below int.MaxValue, so the int multiplication
                // does not overflow.
                ds = System.Convert.ToDouble(size) / (1024 * 1000 * 1000);
                result = string.Format("{0} {1}", ds.ToString("n"), strings.Gigabyte);
            }
            return result;
        }

        /// <summary>
        /// A null path is returned unchanged. Any other path gets exactly one backslash appended
        /// when it lacks one.
        /// </summary>
        public static string CorrectPath(string pathName)
        {
            if (pathName != null && !pathName.EndsWith(@"\"))
            {
                pathName = pathName + @"\";
            }
            return pathName;
        }

        /// <summary>
        /// backupDrive is passed to Find without reducing it to a root, unlike GetDriveType. A
        /// local drive that is found but not ready falls through to the network lookup.
        /// </summary>
        public static bool IsDriveExist(IFrameBase frame, string backupDrive)
        {
            try
            {
                if (string.IsNullOrEmpty(backupDrive))
                {
                    return false;
                }
                LogicalDisk disk = frame.Windows.AvailableLocalDrives.Find(backupDrive);
                if (disk != null && disk.IsReady)
                {
                    return disk.IsReady;
                }
                NetworkConnection con = frame.Windows.AvailableNetworkConnections.Find(backupDrive);
                if (con != null && con.Type == DriveType.Network)
                {
                    return con.IsReady;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return false;
        }

        public static bool IsUNCPath(string backupPath)
        {
            try
            {
                // True when the path starts with two backslashes, such as a \\server\share path.
                return !string.IsNullOrEmpty(backupPath) && (backupPath.Length > 1 && backupPath.StartsWith(@"\\"));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return false;
        }

        public static bool IsDriveRecordably(string backupDrive)
        {
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(backupDrive))
                {
                    return false;
                }
                // Trimming and cutting to two characters turns "E:\Backup" into "E:", so it can be
                // compared with the burner's drive letters.
                backupDrive = backupDrive.Trim();
                if (backupDrive.Length > 1)
                {
                    backupDrive = backupDrive.Substring(0, 2);
                }
                else
                {
                    return false;
                }
                // Before XP nothing is checked and the result stays false.
                if (Windows.IsXPOrLater)
                {
                    XPBurn.XPBurnCD brner = new XPBurn.XPBurnCD();
                    string dl;
                    for (int i = 0; i < brner.NumberOfDrives; i++)
                    {
                        dl = brner.DriveLetter;
                        if (dl.Length > 2)
                        {
                            dl = dl.Substring(0, 2);
                        }
                        if (dl.Equals(backupDrive, (StringComparison.InvariantCultureIgnoreCase)))
                        {
                            result = true;
                            break;
                        }
                    }
                    // A matching drive alone is not enough: the result stays true only while the
                    // IMAPI service is active.
                    if (result && brner.IsIMAPIServiceActivated)
                    {
                        result = true;
                    }
                    else if (result && !brner.IsIMAPIServiceActivated)
                    {
                        result = false;
                    }
                    brner = null;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return result;
        }

        public static DriveType GetDriveType(IFrameBase frame, string backupPath)
        {
            try
            {
                if (frame != null && !string.IsNullOrEmpty(backupPath))
                {
                    // GetPathRoot turns "D:\Data\x" into "D:\" and "\\server\share\dir" into
                    // "\\server\share". Either form is then looked up.
                    backupPath = Path.GetPathRoot(backupPath);
                    LogicalDisk disk = frame.Windows.AvailableLocalDrives.Find(backupPath);
                    if (disk != null && disk.IsReady)
                    {
                        return disk.Type;
                    }
                    NetworkConnection con = frame.Windows.AvailableNetworkConnections.Find(backupPath);
                    if (con != null && con.Type == DriveType.Network)
                    {
                        return con.Type;
                    }
                }
                // A null frame, an empty path, or a root found in neither list gives Unknown.
                return DriveType.Unknown;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return DriveType.Unknown;
        }
    }
}
