using System.Web;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting the Repair() method.
    /// </summary>
    public interface IRepairSupport
    {
        /// <summary>
        /// Repairs the office program with default options.
        /// </summary>
        /// <param name="options"> The repair options determining the way of operation to be performed. </param>
        /// <returns> <see langword="true"/> if operation is successfull; otherwise <see langword="false"/>. </returns>
        bool Repair(RepairOptions options);
    }

    /// <summary>
    /// Defines the required methods for supporting the Repair() method.
    /// </summary>
    public interface IRepairWithInstallerSupport : IRepairSupport
    {
        /// <summary>Repairs the office program by using the builtin office program installer options (introduced only in Office 2007 version).</summary>
        /// <param name="delUserSettings">If <see langword="true" /> deletes the personalized user settings (preferences); otherwise keeps the user settings.</param>
        /// <returns><see langword="true" /> if operation is successfull; otherwise <see langword="false" />.</returns>     
        bool RepairWithInstaller(bool delUserSettings);
    }
}
