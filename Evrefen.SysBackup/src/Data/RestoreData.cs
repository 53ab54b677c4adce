/*
 * Holds the details of one backup for a restore: profile name, timestamp, size in bytes,
 * compression flag and a list of file entries, plus two read-only display strings derived from the
 * date and size. The constructor sets empty or minimum defaults, so a fresh instance has no null
 * string or list.
 */
using System;
using System.Collections.Generic;

namespace Evrefen.SysBackup.Data
{
    public class RestoreData
    {
        private string _profilename;
        private DateTime _backupdate;
        private UInt64 _backupsize;
        private bool _compress;

        /// <summary>
        /// Created once in the constructor and never replaced; callers fill it through FileList.
        /// </summary>
        private readonly List<string> _filelist;

        public string ProfileName
        { 
            get
            {
                return _profilename;
            }

            set
            {
                _profilename = value;
            }
        }

        public DateTime BackupDate
        {
            get
            {
                return _backupdate;
            }

            set
            {
                _backupdate = value;
            }
        }

        public string BackupDateFormated 
        {
            get
            {
                // Uses the current culture's short date and time patterns; an unset date shows
                // DateTime.MinValue.
                return string.Format("{0} {1}", _backupdate.ToShortDateString(), _backupdate.ToShortTimeString());
            }
        }

        public UInt64 BackupSize
        {
            get
            {
                return _backupsize;
            }

            set
            {
                _backupsize = value;
            }
        }

        public string FormatedBackupSize
        {
            get
            {
                string size = "0 KB";
                double value = 0;
                // Sizes under 100 bytes show as 0 KB, and 100 to 999 bytes as 1 KB.
                if (_backupsize < 100)
                {
                    return size;
                }
                if (_backupsize < 1000)
                {
                    size = "1 KB";
                }
                else if (_backupsize < 10000000)
                {
                    value = Convert.ToDouble(_backupsize) / 1024;
                    // For example, 5,000,000 bytes divided by 1024 gives 4,882.81 KB.
                    size = value.ToString("n") + " KB";
                }
                else if (_backupsize < 10000000000)
                {
                    // The divisor is 1,024,000, so 20,000,000 bytes gives 19.53 MB; the n format
                    // adds group separators and two decimals.
                    value = Convert.ToDouble(_backupsize) / (1024 * 1000);
                    size = value.ToString("n") + " MB";
                }
                else
                {
                    value = Convert.ToDouble(_backupsize) / (1024 * 1000 * 1000);
                    size = value.ToString("n") + " GB";
                }

                return size;
            }
        }

        public bool Compress
        {
            get
            {
                return _compress;
            }

            set
            {
                _compress = value;
            }
        }

        public List<string> FileList
        {
            get
            {
                return _filelist;
            }
        }

        public RestoreData()
        {
            _filelist = new List<string>();
            _profilename = string.Empty;
            _backupdate = DateTime.MinValue;
            _backupsize = 0;
        }
    }
}
