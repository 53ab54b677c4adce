// Copy of Evrefen.OfficeCleanUP.RecentFolder (the Outlook wizards of Evrefen.SystemControl keep their recent backup folders in UserSettings).
using System;
using System.IO;
using System.Xml.Serialization;

namespace Evrefen.SystemControl
{
    /// <summary>
    /// Simple class to serialize the recently used destination locations
    /// </summary>
    [Serializable]
    public class RecentFolder
    {
        /// <summary>
        /// Both fields are exposed as XML attributes so each entry serializes to one element.
        /// </summary>
        private string _destinationPath;
        private DateTime _createDate;

        [XmlAttribute]
        public string DestinationPath
        {
            get { return _destinationPath; }
            set { _destinationPath = value; }
        }

        public DirectoryInfo DestinationDirectoryInfo
        {
            get { return new DirectoryInfo(DestinationPath); }
        }

        [XmlAttribute]
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer to read entries back.
        /// </summary>
        public RecentFolder()
        {
        }

        public RecentFolder(string destinationPath)
        {
            _destinationPath = destinationPath;
            // Stamps the local time when the folder was added, allowing recent entries to be
            // ordered.
            _createDate = DateTime.Now;
        }
    }
}
