/*
 * Declares the library's event delegates in the standard sender-and-args form, next to older
 * delegates that pass raw values. Each older delegate carries an Obsolete attribute whose message
 * names its sender-and-args replacement. That attribute has no error flag, so using an older
 * delegate gives a compiler warning only.
 */
using System;
using System.Windows.Forms;
using Evrefen.RegistryScan.Data;

namespace Evrefen.RegistryScan
{
  public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
  public delegate void ScanStatusEventHandler(object sender, ScanStatusEventArgs e);
  public delegate void FoundCategoryErrorEventHandler(object sender, FoundCategoryErrorEventArgs e);
  public delegate void RegistryEntriesEventHandler(object sender, RegistryEntriesEventArgs e);
  public delegate void RegistryEntriesExEventHandler(object sender, RegistryEntriesExEventArgs e);

  [Obsolete("Benutze den Delegate ProgressEventHandler")]
  public delegate void ProcessHandler(int value);
  [Obsolete("Benutze den Delegate ScanStatusEventHandler")]
  public delegate void ScanStatusHandler(bool value);
  [Obsolete("Benutze den Delegate FoundCategoryErrorEventHandler")]
  public delegate void FoundCategoryErrorsHandler(string category, int errorCount);  
  [Obsolete("Benutze den Delegate RegistryEntriesEventHandler")]
  public delegate void RegistryErrorHandler(RegKeyErrorCollection regKeyErrCol);
  /// <summary>
  /// Unlike the other obsolete delegates, this one is internal and adds a short categoryID
  /// argument.
  /// </summary>
  [Obsolete("Benutze den Delegate RegistryEntriesExEventHandler")]
  internal delegate void RegistryErrorHandlerEx(RegKeyErrorCollection regKeyErrCol, short categoryID);
}
