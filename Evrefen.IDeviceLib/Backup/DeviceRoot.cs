/*
 * Represents the root node of a connected device in a tree of file-system items, backed by a
 * Device, a DriveInfo or both. Which one is set decides the device kind: a Device makes it
 * iOS-type, a DriveInfo makes it classic-type. The root is always mountable and read-only, and it
 * owns a list of mounted children that starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Evrefen.IDeviceLib.Backup
{
    public class DeviceRoot : FileSystemItem
    {
        public Device Device { get; private set; }
        public readonly DriveInfo _driveInfo;

        /// <summary>
        /// The property below hands out this same list, so anything callers add through
        /// MountedChildren is stored here.
        /// </summary>
        private readonly List<FileSystemItem>_mountedChildren;

        /// <summary>
        /// Only reflects the Device's jailbreak flag, so it needs a Device to be present.
        /// </summary>
        public bool IsAFC2Available {
            get
            {
                return this.Device.IsJailbreak;
            }
        }

        public override List<FileSystemItem> MountedChildren {
            get {
                return _mountedChildren;
            }
        }

        /// <summary>
        /// Classic-type and iOS-type are tested separately, so a root built with both a Device and
        /// a DriveInfo reports true for both.
        /// </summary>
        public bool IsClassicTypeDevice
        {
            get
            {
                return this._driveInfo != null;
            }
        }

        public bool IsIOSTypeDevice
        {
            get
            {
                return this.Device != null;

            }
        }

        public override bool IsMountable
        {
            get
            {
                return true;
            }
        }

        public string ITunesControlDirectoryName
        {
            get
            {
                // Example: a root with a Device gives "iTunes_Control", even if a drive is also
                // set; a root with only a DriveInfo gives "iPod_Control".
                return this.IsIOSTypeDevice ? "iTunes_Control" : "iPod_Control";
            }
        }

        /// <summary>
        /// The display name is the device's name, or the drive's name when no device is given.
        /// </summary>
        public DeviceRoot(FileSystemItem parentFSI, Device device, DriveInfo driveInfo) : base(parentFSI, ItemType.Device, null, device != null ? device.DeviceName : (driveInfo != null ? driveInfo.Name : null), true) {
            this.Device = device;
            _driveInfo = driveInfo;
            _mountedChildren = new List<FileSystemItem>();
        }
        public override bool IsReadOnly()
        {
            return true;
        }
        public static DeviceRoot GetDeviceRootWithDriveInfo(DriveInfo di)
        {
            // default(DriveInfo) is null because DriveInfo is a reference type, so this is a plain
            // null check.
            if(di == default(DriveInfo))
            {
                throw new Exception("Drive info can't be null");
            }
            return null;
        }
    }
}
