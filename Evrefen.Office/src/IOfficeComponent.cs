using System;
using System.Globalization;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;

namespace Evrefen.Office
{
    /// <summary>
    /// Represents abstract class for all of the office wrapper classes.
    /// </summary>
    public interface IOfficeComponent : IDisposable, ICloneable
    {
        #region EVENTS
        /// <summary>
        /// Occurs after a specific instance of component is initializing.
        /// </summary>
        /// <remarks>
        /// This event is raised after the <see cref="Evrefen.Office.Abstract.ComponentBase">ComponentBase</see> instance has been created usually through the calling of
        /// static members or CreateInstance static methods of particular component implementation.
        /// </remarks>
        event EventHandler ComponentLoading;

        /// <summary>
        /// Occurs after a specific instance of component is loaded.
        /// </summary>
        /// <remarks>
        /// This event is raised after the <see cref="Evrefen.Office.Abstract.ComponentBase">ComponentBase</see> instance has been created and all necessary properties has been loaded usually through the calling of
        /// static members or CreateInstance static methods of particular component implementation.
        /// <para>
        /// The properties loaded in the timing of this event include: <see cref="Evrefen.Office.IOfficeComponent.VersionReader">VersionReader</see>, <see cref="Evrefen.Office.IOfficeComponent.RepairSupport">RepairSupport</see> and <see cref="Evrefen.Office.IOfficeComponent.Supports">Supports</see>
        /// . All other properties are loaded lazily on demand.
        /// </para>
        /// </remarks>
        event EventHandler ComponentLoaded;

        /// <summary>
        /// Occurs when the value of the <see cref="Evrefen.Office.Abstract.ComponentBase">ComponentBase</see> implementation property is changed.
        /// </summary>
        /// <remarks>
        /// This event is raised when the <see cref="Evrefen.Office.Abstract.ComponentBase.IsRunning">IsRunning</see> property has changed.
        /// The new value can be then taken from the property <see cref="Evrefen.Office.Abstract.ComponentBase.IsRunning">IsRunning</see> of
        /// the appropriate component instance.
        /// </remarks>
        event EventHandler RunningChanged;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the currently loaded version of the particular Office component.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Gets the OfficeVersionReader class instance with additional objects and methods for accessing
        /// lot of setup office values.
        /// </summary>
        /// <remarks>
        /// This property is loaded automatically while particular instance of object is created.
        /// </remarks>
        OfficeVersionReader VersionReader { get; }

        /// <summary>
        /// Gets a value indicating whether certain office program is actually running.
        /// </summary>
        /// <value>
        /// <see langword="true" />, if the certain office program is running;<see langword="false" />
        /// otherwise.
        /// </value>
        bool IsRunning { get; }

        /// <summary>
        /// Gets the <see cref="Evrefen.Office.SupportedFeatures">SupportedFeatures</see> of the certain specific object implementation.
        /// </summary>
        /// <remarks>
        /// This property is loaded automatically while particular instance of object is created.
        /// <para>
        /// The Supports properties are read-only, so there is no way how to set a support
        /// for certain feature.
        /// </para>
        /// </remarks>
        SupportedFeatures Supports { get; }

        /// <summary>
        /// Gets the <see cref="Evrefen.Office.RepairOptionsSupport">RepairOptionsSupport</see> of the particular object implementation.
        /// </summary>
        /// <remarks>
        /// This particular collection does not indicate whether the certain
        /// repair mechanism could be successfully used and work properly. The collection only indicates which repairs
        /// operations could
        /// be performed and which user actions could be required to let the particular repair work properly.
        /// <para>
        ///     The RepairSupport object is read-only in the scope of all the Repair## manipulation methods
        ///     and their auto-enabling/disabling functionality. For this reason there is no need, and there is no way
        ///     to be able to set up the entering repair support collection properties
        ///     of component.
        /// </para>
        /// <para>
        /// This property is loaded automatically and enabled/disabled regarding to the
        /// <see cref="System.Windows.Forms.DialogResult">DialogResult</see> while particular instance of object is created.
        /// </para>
        /// </remarks>
        RepairOptionsSupport RepairSupport { get; }

        /// <summary>
        /// Gets the RegistryFunctions class instance.
        /// </summary>
        /// <remarks>
        /// If the true value is set, the instance will be disposed. To dispose the instance manually
        /// set the property value to <see langword="null" />.
        /// <para>
        /// An instance of class is created after the first call of the property and
        /// stored it in the memory to improve the performance.
        /// </para>
        /// </remarks>
        /// <returns>New RegistryFunctions class instance or existing one.</returns>
        RegistryFunctions RegFunctions { get; }

        /// <summary>
        /// Gets the FileFunctions class instance.
        /// </summary>
        /// <remarks>
        /// If the true value is set, the instance will be disposed. To dispose the instance manually
        /// set the property value to <see langword="null" />.
        /// <para>
        /// An instance of class is created after the first call of the property and
        /// stored it in the memory to improve the performance.
        /// </para>
        /// </remarks>
        FileFunctions FileFunctions { get; }

        /// <summary>
        /// Gets the Windows class instance.
        /// </summary>
        /// <remarks>
        /// If the true value is set, the instance will be disposed. To dispose the instance manually
        /// set the property value to <see langword="null" />.
        /// <para>
        /// An instance of class is created after the first call of the property and
        /// stored it in the memory to improve the performance.
        /// </para>
        /// </remarks>
        /// <returns>New <see cref="Evrefen.Common.Windows">Windows</see> class instance or existing one.</returns>
        Windows WinVer { get; }

        /// <summary>
        /// Gets or sets the registry path under which the office settings are saved.
        /// </summary>
        string RegistrySettingsPath { get; set; }
        #endregion

        #region METHODS
        /// <summary>
        /// Loads the particular instance of component again.
        /// </summary>
        void Reload();

        /// <summary>
        /// Changes the application language while Microsoft Office language settings
        /// does not match with the application.
        /// </summary>
        /// <param name="cultureInfo">The culture info object to setup language for.</param>
        /// <remarks>
        /// The procedure of changing language is lead to a complete reload of internal component
        /// objects included in application. The internal supporting objects
        /// which uses the label language in the private methods and settings
        /// are watery. For this reason, only partial items are
        /// required to be reloaded.
        /// <para>
        ///     All internal objects would be reloaded.
        ///     </para>
        ///     </remarks>
        void ChangeApplicationLanguage(CultureInfo cultureInfo);

        /// <summary>
        /// Gets a value indicating whether the process was stopped or not.
        /// </summary>
        /// <remarks>
        /// If the <see cref="Evrefen.Office.IOfficeComponent.IsRunning">IsRunning</see> property indicates no
        /// runing process of the office application the method does nothing and returns <see langword="true" />.
        /// <para>
        /// Keep in mind that this method closes the main window of all processes using the value obtained from component properties <see
        /// cref="Evrefen.Office.IOfficeComponent.VersionReader">OfficeComponent.VersionReader.FileName</see>,
        /// which means that using wrong settings still can lead to any other process to be killed/closed, even
        /// if the possibility is very low. For this reason it is neccesery to be very carefull using this method,
        /// especially in case of using name direct in filesystem.
        /// </para>
        /// </remarks>
        /// <returns><see langword="true" /> if the process was stopped or closed successfully;<see langword="false" /> otherwise.</returns>
        bool CloseRunningProcess();
        #endregion
    }
}
