/*
 * Works out what kind of drive a backup target is, and whether it is a recordable optical drive,
 * using DriveInfo and the XPBurn burner wrapper. The burner object is built lazily through
 * CDBurner and dropped by assigning null. IsDriveRecordably drops it before each scan so that the
 * drive count and recorder list are read from a new instance. Both methods log and swallow every
 * exception, then return their default: Fixed for the drive type and false for recordability.
 */
using System;
using System.IO;
using System.Diagnostics;
using Evrefen.Common;
using System.Windows.Forms;

using XPBurn;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.SysBackup
{
    internal class ValidateDrive : IDisposable
    {
        /// <summary>
        /// Stays null until CDBurner is first read, and is set back to null by Dispose and by
        /// IsDriveRecordably.
        /// </summary>
        private XPBurnCD _burner = null;

        /// <summary>
        /// The getter creates a new XPBurnCD whenever the field is null, so assigning null here
        /// means the next read builds a fresh instance.
        /// </summary>
        private XPBurnCD CDBurner
        {
            get
            {
                if (_burner == null)
                {
                    _burner = new XPBurnCD();
                }
                return _burner;
            }
            set
            {
                _burner = value;
            }
        }

        ~ValidateDrive()
        {
            Dispose();
        }

        /// <summary>
        /// Only clears the reference, so a later CDBurner read would build a new burner object.
        /// </summary>
        public void Dispose()
        {
            CDBurner = null;
        }

        /// <summary>
        /// Any failure, such as a malformed drive name, is logged and reported as DriveType.Fixed,
        /// so callers cannot tell an error from a real fixed disk.
        /// </summary>
        internal DriveType GetDriveType(string backupDrive)
        {
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetDriveType ->");

                return (new DriveInfo(backupDrive)).DriveType;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Error, exception);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetDriveType <-");
            }

            return DriveType.Fixed;
        }

        internal bool IsDriveRecordably(string backupDrive)
        {
            string burnerDrive = null;
            bool isRecordably = false;

            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "IsDriveRecordably ->");

                // Only the first two characters of the trimmed input are compared; for example "
                // e:\Backup " becomes "e:". Anything shorter than two characters after trimming
                // returns false.
                if (String.IsNullOrEmpty(backupDrive))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "backupDrive is null or empty");
                    return false;
                }
                    
                backupDrive = backupDrive.Trim();

                if (backupDrive.Length > 1)
                {
                    backupDrive = backupDrive.Substring(0, 2);
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Drive length < 2: {0}", backupDrive));
                    return false;
                }

                // On systems before XP no burner lookup happens and the result stays false.
                if (Windows.IsXPOrLater)
                {
                    // Forces a new XPBurnCD instance, so NumberOfDrives and RecorderDrives reflect
                    // the recorders present at the time of this call.
                    CDBurner = null;

                    Trace.WriteLine(null, TraceLevel.Verbose, String.Format("BurnerDrivesCount: {0}", CDBurner.NumberOfDrives));

                    for (int i = 0; i < CDBurner.NumberOfDrives; i++)
                    {
                        // Selecting each recorder in turn makes DriveLetter report that recorder,
                        // whose first two characters are then compared case-insensitively with the
                        // target.
                        CDBurner.BurnerDrive = (string)CDBurner.RecorderDrives[i];
                        burnerDrive = CDBurner.DriveLetter;

                        Trace.WriteLine(null, TraceLevel.Verbose, String.Format("BurnerDrive: {0}", burnerDrive));

                        if (burnerDrive.Length > 2)
                        {
                            burnerDrive = burnerDrive.Substring(0, 2);
                        }

                        if (burnerDrive.Equals(backupDrive, StringComparison.InvariantCultureIgnoreCase))
                        {
                            isRecordably = true;
                            break;
                        }
                    }

                    // A matching recorder only counts when the IMAPI service is activated;
                    // otherwise the result is turned back to false.
                    if (isRecordably && CDBurner.IsIMAPIServiceActivated)
                    {
                        isRecordably = true;
                    }
                    else if (isRecordably && !CDBurner.IsIMAPIServiceActivated)
                    {
                        isRecordably = false;
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(null, TraceLevel.Error, exception);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "IsDriveRecordably <-");
            }

            return isRecordably;
        }
    }
}
