using System.Linq;
using System.Web;

using Evrefen.Office.Data;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting extended outlook functionality.
    /// </summary>
    public interface IOutlookExtendedSupport : IOutlookBaseSupport
    {
        /// <summary>
        /// Gets or sets the prezet way of Outlook to protect unauthorized access to attachments.
        /// </summary>
        Attachment[] AttachmentSecurity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the MinimizeToTray setting is in use.
        /// </summary>
        bool IsMinToTray { get; set; }

        /// <summary>
        /// Sets a value determining whether the use of default office profile will be ignored.
        /// </summary>
        /// <param name="value">A value to propagate.</param>
        void LoadAlwaysDefaultProfile(bool value);

        /// <summary>
        /// Gets a value indicating whether the use of selecting from all available profiles is activated.
        /// </summary>
        bool PickLogonProfile { get; }

        /// <summary>
        /// Sets the specified email account as the default profile.
        /// </summary>
        /// <param name="email">[optional]In/Out parameter with information about status and processing.</param>
        void SetDefaultProfile(EMail email);

        /// <summary>
        /// Sets the specified profile name as the profile to use as default office profile.
        /// </summary>
        /// <param name="profileName">[optional]The profile name of the outlook.</param>
        void SetDefaultProfile(string profileName);
    }
}
