using System.Web.Services;
using System.Web.Services.Protocols;

namespace Evrefen.SystemControl.Webservice
{
    /// <summary>
    /// Represents the method that handles the completion of an asynchronous update check.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="CheckForUpdateCompletedEventArgs"/> containing data associated with the event.</param>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.4016")]
    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);

    /// <summary>
    /// Represents the method that handles the completion of an asynchronous license registration.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="RegisterLicenseCompletedEventArgs"/> containing data associated with the event.</param>
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.4016")]
    public delegate void RegisterLicenseCompletedEventHandler(object sender, RegisterLicenseCompletedEventArgs e);
}
