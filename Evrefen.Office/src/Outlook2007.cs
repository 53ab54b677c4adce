/*
 * Represents Outlook of major version 12 or later. It adds a property for the search download
 * prompt, kept under the current user's Outlook 12.0 Search key. It also starts the PST and OST
 * repair tools from the installation path that the version reader reports.
 */
using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Abstract;
using Evrefen.Office.Helper;

namespace Evrefen.Office
{
    public class Outlook2007 : Outlook2003, IOutlookExtended2007Support
    {

        #region public Properties

        /// <summary>
        /// Read from the registry on each access, with no caching. It is true only when the value
        /// exists and is nonzero, so a missing value reads as false. The value is unboxed as an
        /// int, so a value stored as another type throws on read.
        /// </summary>
        public virtual bool IsSearchDownloadPromptDisabled
        {
            get
            {
                var val = RegFunctions.GetRegistryValue(Microsoft.Win32.Registry.CurrentUser, @"Software\Microsoft\Office\12.0\Outlook\Search", "DisableSearchDownloadPrompt");
                return (val != null) && ((int)val != 0);
            }
            set
            {
                // Writes 1 for true and 0 for false.
                RegFunctions.SetRegistryValue(Microsoft.Win32.Registry.CurrentUser, @"Software\Microsoft\Office\12.0\Outlook\Search", "DisableSearchDownloadPrompt", value ? 1 : 0);
            }

        }
        #endregion

        #region Constructors

        public Outlook2007()
        {
            // An older major version, or a reader reporting another product, throws
            // NotSupportedException naming this class and 12.
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Outlook))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 12));
            }
        }

        public Outlook2007(OfficeVersionReader versionReader) : base(versionReader)
        {
            if ((Version.Major < 12) || (VersionReader.Product != OfficeProducts.Outlook))
            {
                throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name,
                    Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 12));
            }
        }

        ~Outlook2007()
        {
            this.Dispose();
        }
        #endregion
        #region IRepairSupport Members

        public override void StartPSTRepairTool()
        {
            // Both tools are started through the same helper, which is given the tool's constant
            // name and the installation path from the version reader.
            this.StartPSTOSTRepairTool(PSTREPAIRTOOL, this.VersionReader.Installpath);
        }

        public override void StartOSTRepairTool()
        {
            this.StartPSTOSTRepairTool(OSTREPAIRTOOL, this.VersionReader.Installpath);
        }
        #endregion
    }
}
