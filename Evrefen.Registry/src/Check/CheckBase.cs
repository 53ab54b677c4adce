using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Common.RegistryLib;
using Evrefen.Registry.Data;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// Base of every registry check: holds the scan path, the helpers, the stop request and the
    /// list of faulty entries that one Check call collects.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    internal abstract class CheckBase : IDisposable
    {
        private readonly Func<bool> _isStopped;
        private EvrefenLicense _license;
        private RegistryFunctions _regFunc;
        private FileFunctions _fileFunc;
        private Computerinfo _computerInfo;
        private RegKeyExList _regKeyExList;
        private WindowsBuiltInRole _userRights;

        internal event EventHandler<ProgressEventArgs> Progress;
        internal event StringReturnEventHandler CurrentScannedKey;

        protected CheckBase(Func<bool> isStopped)
        {
            _isStopped = isStopped;
            _license = (EvrefenLicense)LicenseManager.Validate(typeof(CheckBase), this);
            RegKeyErrorType = RegKeyErrorType.FileNotFound;
        }

        public abstract RegKeyExList Check(ScanPath scanPath);

        protected ScanPath ScanPath { get; set; }

        /// <summary>Error type given to the next entry added through AddToRegKeyExList.</summary>
        protected RegKeyErrorType RegKeyErrorType { get; set; }

        protected EvrefenLicense License
        {
            get { return _license; }
        }

        protected RegistryFunctions RegFunc
        {
            get { return _regFunc ?? (_regFunc = new RegistryFunctions()); }
        }

        protected FileFunctions FileFunc
        {
            get { return _fileFunc ?? (_fileFunc = new FileFunctions()); }
        }

        protected Computerinfo ComputerInfo
        {
            get { return _computerInfo ?? (_computerInfo = new Computerinfo()); }
        }

        protected bool StopSearch
        {
            get { return _isStopped != null && _isStopped(); }
        }

        /// <summary>
        /// Guests and plain users may not change machine-wide keys, so those keys are skipped.
        /// </summary>
        protected bool UserRightsOK
        {
            get
            {
                if (_userRights == 0)
                    _userRights = ComputerInfo.GetUserRight();
                return _userRights != WindowsBuiltInRole.Guest && _userRights != WindowsBuiltInRole.User;
            }
        }

        /// <summary>Faulty entries found by this check.</summary>
        protected RegKeyExList RegKeyExList
        {
            get { return _regKeyExList ?? (_regKeyExList = new RegKeyExList()); }
        }

        protected void OnProgress(ProgressEventArgs e)
        {
            Progress?.Invoke(this, e);
        }

        protected void OnCurrentScannedKey(StringReturnEventArgs e)
        {
            CurrentScannedKey?.Invoke(this, e);
        }

        /// <summary>
        /// Adds one entry. An entry that is already a RegKeyEx keeps its own category and error
        /// type; any other key is taken over with the current category and error type.
        /// </summary>
        protected void AddToRegKeyExList(RegKey regKey)
        {
            AddToRegKeyExList(regKey, Guid.NewGuid());
            RegKeyErrorType = RegKeyErrorType.FileNotFound;
        }

        /// <summary>
        /// Adds every key of the list as one package (one PackageGuid). The list itself is not kept.
        /// </summary>
        protected void AddToRegKeyExList(IEnumerable<RegKey> regKeyList)
        {
            if (regKeyList == null)
                return;
            Guid packageGuid = Guid.NewGuid();
            foreach (RegKey regKey in regKeyList)
                AddToRegKeyExList(regKey, packageGuid);
            RegKeyErrorType = RegKeyErrorType.FileNotFound;
        }

        /// <summary>
        /// Adds the key itself (no value name), so the whole key is removed when cleaned.
        /// </summary>
        protected void AddToRegKeyExList(RegistryKey mainKey, string subKey, bool searchSubKeys)
        {
            if (mainKey == null || string.IsNullOrEmpty(subKey))
                return;
            AddToRegKeyExList(new RegKey { MainKey = mainKey, SubKey = subKey });
        }

        /// <summary>Adds one value of a key.</summary>
        protected void AddToRegKeySingle(RegistryKey mainKey, string subKey, string valueName, object value)
        {
            AddToRegKeyExList(new RegKey { MainKey = mainKey, SubKey = subKey, KeyName = valueName, KeyValue = value, KeyType = value == null ? null : value.GetType() });
        }

        private void AddToRegKeyExList(RegKey regKey, Guid packageGuid)
        {
            if (regKey == null)
                return;
            RegKeyEx regKeyEx = regKey as RegKeyEx;
            if (regKeyEx == null)
                regKeyEx = new RegKeyEx(regKey, ScanPath == null ? null : ScanPath.Category, true, RegKeyErrorType, packageGuid);
            else if (regKeyEx.PackageGuid == Guid.Empty)
                regKeyEx.PackageGuid = packageGuid;
            RegKeyExList.Add(regKeyEx);
        }

        /// <summary>
        /// True when the path (environment variables expanded, quotes removed) names an existing
        /// file or directory.
        /// </summary>
        protected bool CheckExistsFileOfDirectory(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            path = Environment.ExpandEnvironmentVariables(path.Replace("\"", string.Empty).Trim());
            if (path.Length == 0)
                return false;
            return File.Exists(path) || Directory.Exists(path);
        }

        protected string ExtractFile(string filePath)
        {
            bool isPath;
            return ExtractFile(filePath, out isPath);
        }

        /// <summary>
        /// Takes the file out of a command line or icon reference: "@", quotes, arguments after
        /// the file's extension and a trailing ",index" are removed. isPath tells whether the
        /// result is a drive, UNC or environment-variable path.
        /// </summary>
        protected string ExtractFile(string filePath, out bool isPath)
        {
            isPath = false;
            if (string.IsNullOrEmpty(filePath))
                return filePath;

            string path = filePath.Trim();
            if (path.StartsWith("@"))
                path = path.Substring(1);

            if (path.StartsWith("\""))
            {
                int end = path.IndexOf('"', 1);
                path = end > 0 ? path.Substring(1, end - 1) : path.Replace("\"", string.Empty);
            }
            else
            {
                path = path.Replace("\"", string.Empty);
                foreach (string extension in new[] { ".exe", ".dll", ".ocx", ".sys", ".cpl", ".scr", ".tlb", ".olb", ".ax", ".drv", ".com" })
                {
                    int index = path.IndexOf(extension, StringComparison.InvariantCultureIgnoreCase);
                    if (index > 0)
                    {
                        path = path.Substring(0, index + extension.Length);
                        break;
                    }
                }
            }

            int comma = path.LastIndexOf(',');
            if (comma > path.LastIndexOf('\\'))
                path = path.Substring(0, comma);

            path = path.Trim();
            isPath = path.IndexOf(@":\", StringComparison.Ordinal) == 1 || path.StartsWith(@"\\") || path.StartsWith("%");
            return path;
        }

        public virtual void Dispose()
        {
            _regFunc?.Dispose();
            _regFunc = null;
            _fileFunc?.Dispose();
            _fileFunc = null;
            _computerInfo?.Dispose();
            _computerInfo = null;
        }
    }
}
