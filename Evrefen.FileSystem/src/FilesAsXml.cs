/*
 * List of file paths that ignores duplicates and empty strings and is stored as FilesToDelete.xml
 * in a folder the caller gives, with the same logic as DirectoriesAsXml. Loading never returns
 * null: any failure is traced and an empty list returned, and an XML parse error also deletes the
 * broken file.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using Evrefen.Common;

namespace Evrefen.FileSystem
{
    [Serializable]
    public class FilesAsXml : List<string>
    {
        #region Fields

        const string FILENAME = "FilesToDelete.xml";

        #endregion

        #region Methods

        #region Add

        /// <summary>
        /// Because this hides List.Add with new, the checks run only through a FilesAsXml
        /// reference; calls through List&lt;string&gt; reach the base Add.
        /// </summary>
        public new void Add(string item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Null has already thrown, so only the empty string is dropped here, without an error.
            if (string.IsNullOrEmpty(item))
            {
                return;
            }

            // Case-sensitive ordinal comparison: paths differing only in letter case are stored as
            // separate entries.
            if (!Contains(item))
            {
                base.Add(item);
            }
        }

        public new void AddRange(IEnumerable<string> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Null items are skipped, empty strings are kept, and repeats within the collection
            // are dropped because Contains sees items added earlier in the loop.
            foreach (string item in collection)
            {
                if (item != null)
                {
                    if (!Contains(item))
                    {
                        base.Add(item);
                    }
                }
            }
        }

        #endregion

        #region Serialization / Deserialization

        public static FilesAsXml Deserialize(string destinationPath)
        {
            if (destinationPath == null)
            {
                throw new ArgumentNullException("destinationPath");
            }

            FilesAsXml retValue = null;

            try
            {
                retValue = XMLSerializer<FilesAsXml>.Deserialize(GetFullFilePath(destinationPath));
            }
            catch (XmlException e)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, e);

                // Only a parse error removes the file; other exceptions are traced and leave it in
                // place.
                FileFunctions fileFunctions = new FileFunctions();
                fileFunctions.Delete(GetFullFilePath(destinationPath), true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }

            if (retValue == null)
            {
                retValue = new FilesAsXml();
            }

            return retValue;
        }

        public void Serialize(string destinationPath)
        {
            if (destinationPath == null)
            {
                throw new ArgumentNullException("destinationPath");
            }

            try
            {
                // Only XmlException is caught, so other exceptions from saving reach the caller.
                XMLSerializer<FilesAsXml>.Serialize(this, GetFullFilePath(destinationPath));
            }
            catch (XmlException ex)
            {
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        #endregion

        #region Misc

        public static string GetFullFilePath(string destinationPath)
        {
            // Example: "D:\Work" and "D:\Work\" both give "D:\Work\FilesToDelete.xml"; a null path
            // gives "\FilesToDelete.xml".
            if ((destinationPath != null) && destinationPath.EndsWith(@"\"))
            {
                return destinationPath + FILENAME;
            }
            else
            {
                return destinationPath + @"\" + FILENAME;
            }
        }

        #endregion

        #endregion
    }
}
