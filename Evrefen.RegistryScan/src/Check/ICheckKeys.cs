/*
 * Declares a disposable contract for a registry-key checker: Check takes a ScanPath and returns a
 * RegKeyErrorCollection, while events and a StopSearch flag accompany it.
 */
using System;
using Evrefen.RegistryScan;
using Evrefen.RegistryScan.Data;
using Evrefen.Common.RegistryLib;
using Evrefen.Common;


namespace Evrefen.RegistryScan.Check
{
  internal interface ICheckKeys: IDisposable {
    /// <summary>
    /// NextKey and MaximumKeys use the obsolete int-valued ProcessHandler rather than
    /// ProgressEventHandler.
    /// </summary>
    event Evrefen.RegistryScan.ProcessHandler NextKey;
    event Evrefen.RegistryScan.ProcessHandler MaximumKeys;
    event StringReturnEventHandler CurrentScannedKey;
    RegistryFunctions oRegFunc {get; set;}
    bool StopSearch {get; set;}
    bool UserRightsOK {get;}
    RegKeyErrorCollection Check(ScanPath oScanPath);
  }
}
