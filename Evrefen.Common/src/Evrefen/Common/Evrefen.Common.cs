/*
 * Reads version-resource details of a file on disk, asks Windows to create a System Restore point
 * through WMI, and carries a string result in event arguments. FileInfoSpecial checks a path,
 * loads its FileVersionInfo once in the constructor, and then serves each property from that
 * stored object. RestorePoint builds a WMI call to the SystemRestore class and logs any failure
 * instead of throwing it. StringReturnEventArgs keeps a string and a StringBuilder side by side,
 * and IsNull and IsEmpty test only the string.
 */
#region

using System;
using System.Management;
using System.Text;
using System.ComponentModel;

using System.Diagnostics;
using System.Windows.Forms;


using System.Drawing;
using System.ServiceProcess;


#endregion
namespace Evrefen.Common
{
    /// <summary>
    /// Holds one file's version information, read once at construction, so later changes to the
    /// file are not seen by its properties.
    /// </summary>
    [Serializable]
    public class FileInfoSpecial
    {
        /// <summary>
        /// Set only in a constructor; the properties fall back to an empty string or 0 when it is
        /// null.
        /// </summary>
        readonly FileVersionInfo _fileversinfo;
 
        /// <summary>
        /// A null path throws NullReferenceException, and a path with no existing file throws
        /// FileNotFoundException before any version data is read.
        /// </summary>
        public FileInfoSpecial(string filePath)
        {
            if (filePath == null)
            {
                throw new NullReferenceException("The parameter filePath is null");
            }
            if (!System.IO.File.Exists(filePath))
            {
                throw new System.IO.FileNotFoundException("The file was not found", filePath);
            }
            _fileversinfo = FileVersionInfo.GetVersionInfo(filePath);
        }

        /// <summary>
        /// Joins folder and file name itself, so callers may pass the folder with or without a
        /// trailing backslash.
        /// </summary>
        public FileInfoSpecial(string pathName, string fileName)
        {
            if (pathName == null)
            {
                throw new NullReferenceException("The parameter pathName is null");
            }
            if (fileName == null)
            {
                throw new NullReferenceException("The parameter fileName is null");
            }
            // For example "C:\Tools" and "app.exe" become "C:\Tools\app.exe", while "C:\Tools\"
            // gets no second separator.
            if (!pathName.EndsWith("\\"))
            {
                pathName += "\\";
            }
            if (!System.IO.File.Exists(pathName + fileName))
            {
                throw new System.IO.FileNotFoundException("The file was not found", pathName + fileName);
            }
            _fileversinfo = FileVersionInfo.GetVersionInfo(pathName + fileName);
        }

        #region Properties

        public string ReadProductVersion
            {
                get
                {
                    if (_fileversinfo != null)
                    {
                        return _fileversinfo.ProductVersion;
                    }
                    return string.Empty;
                }
            }

        public string ReadProductKommentar
            {
                get
                {
                    if (_fileversinfo != null)
                    {
                        return _fileversinfo.Comments;
                    }
                    return string.Empty;
                }
            }

        public string ReadProductHersteller
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.CompanyName;
                }
                return string.Empty;
            }
        }

        public int ReadProductMajorInfo
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.ProductMajorPart;
                }

                return 0;
            }
        }

        public int ReadProductMinorInfo
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.ProductMinorPart;
                }

                return 0;
            }
        }

        public int ReadProductBuildInfo
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.ProductBuildPart;
                }

                return 0;
            }
        }

        public string ReadProductName
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.ProductName;
                }

                return string.Empty;
            }
        }

        public string ReadFileDescription 
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.FileDescription;
                }
                return string.Empty;
            }
        }

        public string ReadLegalCopyright
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.LegalCopyright;
                }
                return string.Empty;
            }
        }

        public string ReadLegalTrademarks
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.LegalTrademarks;
                }

                return string.Empty;
            }
        }

        public string ReadFileLanguage 
        {
            get
            {
                if (_fileversinfo != null)
                {
                    return _fileversinfo.Language;
                }

                return string.Empty;
            }
        }

        #endregion
    }

    /// <summary>
    /// Creates Windows System Restore points by calling CreateRestorePoint on the WMI SystemRestore
    /// class in root\default on the local machine.
    /// </summary>
    public class RestorePoint
    {
        public static void Create(string restorePointName, RestorePointType restorePointType)
        {
            // Without an explicit event type the call is sent as BEGIN_SYSTEM_CHANGE.
            Create(restorePointName, restorePointType, RestorePointEventType.BEGIN_SYSTEM_CHANGE);
        }

        public static void Create(string restorePointName, RestorePointType restorePointType, RestorePointEventType restorePointEventType)
        {
            try
            {

                // A null or empty description is replaced by a text that includes the running
                // application's product name.
                if (string.IsNullOrEmpty(restorePointName))
                {
                    restorePointName = string.Format("Restore Point creates by {0}", Application.ProductName);
                }

                ManagementScope scope = new ManagementScope("\\\\localhost\\root\\default");

                ManagementPath path = new ManagementPath("SystemRestore");

                ObjectGetOptions objectGetOptions = new ObjectGetOptions();

                ManagementClass systemRestore = new ManagementClass(scope, path, objectGetOptions);

                // Gets the method's parameter object from WMI, so the three names set below must
                // match that method's parameters.
                ManagementBaseObject inParams = systemRestore.GetMethodParameters("CreateRestorePoint");

                // Add the input parameters.
                inParams["Description"] = restorePointName;
                inParams["RestorePointType"] = restorePointType;
                inParams["EventType"] = restorePointEventType;

                // Execute the method.
                InvokeMethodOptions options = new InvokeMethodOptions();
                systemRestore.InvokeMethod("CreateRestorePoint", inParams, options);


            }
            catch (Exception ex)
            {
                // Every exception, from WMI setup or from the call itself, ends here and is passed
                // to Trace.WriteLine; callers get no exception and no result telling them whether
                // a restore point was made.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }
    }

    /// <summary>
    /// Event arguments that return a string, together with a StringBuilder holding the same text at
    /// construction time.
    /// </summary>
    [Serializable]
    public class StringReturnEventArgs : EventArgs
    {

        /// <summary>
        /// Shared static instance; its Text and StringBuilderObject can be changed through the
        /// setters, which affects every user of Empty.
        /// </summary>
        public static StringReturnEventArgs Empty = new StringReturnEventArgs(string.Empty);

        private string _text;
        private StringBuilder _sb;

        public StringReturnEventArgs(string text)
        {
            _text = text;
            // A null text still gives an empty builder, so IsNull can be true while
            // StringBuilderObject is not null.
            _sb = new StringBuilder(text);
            
        }

        public StringReturnEventArgs(StringBuilder value)
        {
            // A null builder is replaced by a new empty one, so Text becomes an empty string
            // rather than null.
            if (value == null)
            {
                _sb = new StringBuilder();
            }
            else
            {
                // The caller's builder is kept by reference, but Text is a snapshot taken on the
                // next line and does not follow later edits.
                _sb = value;
            }
            _text = _sb.ToString();

        }

        /// <summary>
        /// Text attachment to the return value
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value ;
            }
        }

        /// <summary>
        /// Is the result otherwise in the object <see cref="Text"/> an NULL value stored
        /// </summary>
        public bool IsNull
        {
            get
            {
                // Checks only the Text value, never the StringBuilder.
                return Text == null;
            }
        }

        /// <summary>
        /// Attached an object StringBuilder as the return value
        /// </summary>
        public StringBuilder StringBuilderObject
        {
            get
            {
                return _sb;
            }
            set
            {
                // Setting the builder does not update Text, and setting Text does not update the
                // builder.
                _sb = value;
            }
        }

        /// <summary>
        /// Is the result otherwise in the object <see cref="Text"/> an empty string stored
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Returns false for a null Text, so at most one of IsNull and IsEmpty is true.
                return string.Equals( Text, string.Empty);
            }
        }

    }

}
