/*
 * Reads registry-backed Windows tweaks and writes them back. GetTweakOptions builds a list for one
 * category. Control Panel applets become entries under the current user's "don't load" key. Every
 * other category comes from matching XML nodes in BaseConfig.TweakResource, filled with the value
 * now in the registry. Change flips an entry's KeyValue between its Default and an alternative.
 * The static SetTweakOptions writes a list back: ordinary entries go through the instance
 * SetTweakOptions, while all drive entries are added into one value that HideDrives writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Evrefen.Common;
using Evrefen.Common.ControlPanel;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.WMI;
using System.Drawing;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Tweak
{
    /// <summary>
    /// Enum names, lowercased, are matched against the tweaktype attribute of the XML tweak nodes;
    /// ControlPanel instead comes from the installed applets.
    /// </summary>
    [Serializable]
    public enum WinTweakType : byte
    {
        ControlPanel,
        DesktopAndStartmenu,
        View,
        WindowsExplorer,
        Network,
        Printer,
        Software,
        Drives,
        Owner,
        Organisation
    }

    /// <summary>
    /// When KeyValue holds the same object as Default, the entry counts as unchanged, and the
    /// instance SetTweakOptions deletes the registry value instead of writing it.
    /// </summary>
    [Serializable]
    public class WinConfig : BaseConfig
    {
        private string _text = null;
        private Image _smallimg = null;
        private Image _largeimg = null;
        private string _description = null;
        private WinTweakType _tweaktype = WinTweakType.ControlPanel;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Image SmallImage
        {
            get { return _smallimg; }
            set { _smallimg = value; }
        }

        public Image LargeImage
        {
            get { return _largeimg; }
            set { _largeimg = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public WinTweakType TweakType
        {
            get { return _tweaktype; }
            set { _tweaktype = value; }
        }

        /// <summary>
        /// Sets KeyValue for the checked state newValue; branches are tried in order and the first
        /// match wins. Defaults of 0/1 and yes/no flip only when newValue is true; when it is false
        /// they fall to a later branch, normally the final else that restores Default.
        /// </summary>
        public override void Change(bool newValue)
        {
            if ((newValue) && Default.ToString().Equals("0"))
                KeyValue = 1;

            else if ((newValue) && Default.ToString().Equals("1"))
                KeyValue = 0;

            else if ((newValue) && (Default.ToString().IndexOf("00 00") != -1))
            {
                // Binary defaults are kept as space-separated hex bytes; checking stores four zero
                // bytes.
                byte[] b = new byte[4];
                KeyValue = b;
            }

            else if ((!newValue) && (Default.ToString().IndexOf("00 00") != -1))
            {
                // Unchecking rebuilds one byte per space-separated token of Default. An exception
                // while parsing is swallowed, leaving b as filled so far.
                byte[] b = null;
                try
                {
                    string[] sArr = Default.ToString().Split(' ');
                    b = new byte[sArr.Length];
                    for (short i = 0; i < sArr.Length; i++)
                        b[i] = RegistryFunctions.HexToByte(sArr[i]);
                }
                catch { }
                KeyValue = b;
            }
            else if ((newValue) && Default.ToString().Equals("yes"))
            {
                KeyValue = "no";
            }
            else if ((newValue) && Default.ToString().Equals("no"))
            {
                KeyValue = "yes";
            }
            else if (TweakType == WinTweakType.Drives)
            {
                // Drive entries toggle between Default, which GetWinTweaks uses for a disabled
                // drive, and 0, whatever newValue is. The test compares references, so it holds
                // only when KeyValue is the very object stored in Default.
                if ((object)KeyValue == (object)Default)
                    KeyValue = 0;
                else
                    KeyValue = Default;
            }
            else
            {
                KeyValue = Default;
            }
            
            // A KeyName containing .cpl, as applet library file names can, overrides every branch
            // above: checked stores "no", unchecked returns to Default.
            if (KeyName != null)
            {
                if (KeyName.ToLower().IndexOf(".cpl") != -1)
                {
                    if (newValue)
                        KeyValue = "no";
                    else
                        KeyValue = Default;
                }
            }
        }
        
        /// <summary>
        /// Used in trace output; a ControlPanel entry named Mouse with KeyValue yes gives
        /// "ControlPanel Mouse=yes".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}={2}",
                Enum.GetName(typeof(WinTweakType), TweakType), Name, KeyValue);
        }

        /// <summary>
        /// Builds one entry per usable applet of every library the frame reports. Failures are
        /// caught per applet and per library, so a bad one is logged and skipped instead of ending
        /// the list.
        /// </summary>
        private static WinConfig[] GetAvailableApplets(IFrameBase frame)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetAvailableApplets ->");
            List<WinConfig> configList = new List<WinConfig>();
            List<AppletLibrary> appletLibList = frame.Windows.GetControlPanelApplets(frame.Form);
            foreach (AppletLibrary appletLibrary in appletLibList)
            {
                try
                {
                    if (appletLibrary == null)
                        continue;
                    Trace.WriteLine(null, TraceLevel.Info, string.Format("AppletLib path: {0}", appletLibrary.Path));
                    foreach (Applet applet in appletLibrary.Applets)
                    {
                        try
                        {
                            if (applet == null)
                                continue;
                            string name = applet.Name;
                            // Names of zero or one character are skipped.
                            if (name.Length <= 1)
                                continue;
                            // A name containing this character sequence is shown with a resource
                            // placeholder text instead.
                            if (name.IndexOf("噎䑉") != -1)
                                name = Evrefen.Tweak.Resources.strings.NameIsNorReadable;
                            Trace.WriteLine(null, TraceLevel.Info, string.Format("Applet name: {0}", name));
                            WinConfig winConfig = new WinConfig();
                            // KeyName is the library file name after the last backslash; a path
                            // ending in \x.cpl gives x.cpl. All applets of one library therefore
                            // share, and toggle, the same registry value.
                            winConfig.KeyName = appletLibrary.Path.Substring(appletLibrary.Path.LastIndexOf('\\') + 1);
                            Trace.WriteLine(null, TraceLevel.Info, "KeyName added");
                            // The current state is read from the registry; with Default "yes", a
                            // missing value or anything but "no" reads the same as the default.
                            winConfig.KeyValue = IsCPLDontLoad(frame, winConfig.KeyName);
                            Trace.WriteLine(null, TraceLevel.Info, "KeyValue added");
                            winConfig.Default = "yes";
                            winConfig.Name = name;
                            winConfig.Description = applet.Description;
                            winConfig.MainKey = Registry.CurrentUser;
                            winConfig.SubKey = @"Control Panel\don't load";
                            winConfig.SmallImage = applet.SmallImage;
                            winConfig.LargeImage = applet.LargeImage;
                            winConfig.Text = string.Format(Evrefen.Tweak.Resources.strings.DisableItemCustomized, name);
                            winConfig.TweakType = WinTweakType.ControlPanel;
                            configList.Add(winConfig);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            return configList.ToArray();
        }
        
        /// <summary>
        /// Returns "no" only when the value exists and reads no in any letter case; a missing
        /// value, other content or an exception all give "yes".
        /// </summary>
        private static string IsCPLDontLoad(IFrameBase frame, string cplName)
        {
            try
            {
                object obj = frame.RegistryFunction.GetRegistryValue(Registry.CurrentUser, @"Control Panel\don't load",
                    cplName);

                if (obj != null)
                {
                    if (obj.ToString().Equals("no", StringComparison.InvariantCultureIgnoreCase))
                        return "no";
                    return "yes";
                }
                return "yes";
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            return "yes";
        }
        
        /// <summary>
        /// ControlPanel goes to the applet scan and every other named category to the XML list; a
        /// byte outside the enum returns null.
        /// </summary>
        public static WinConfig[] GetTweakOptions(IFrameBase frame, WinTweakType tweakType)
        {
            switch (tweakType)
            {
                case WinTweakType.ControlPanel:
                    return GetAvailableApplets(frame);
                case WinTweakType.DesktopAndStartmenu:
                case WinTweakType.View:
                case WinTweakType.WindowsExplorer:
                case WinTweakType.Network:
                case WinTweakType.Printer:
                case WinTweakType.Software:
                case WinTweakType.Drives:
                case WinTweakType.Owner:
                case WinTweakType.Organisation:
                    return GetWinTweaks(frame, tweakType);
            }
            return null;
        }

        /// <summary>
        /// Reads the XML tweak nodes for one category and fills each entry's KeyValue from the
        /// registry. obj and intNoReg live across iterations: for drives they hold the shared
        /// registry mask and what is left of it as each drive claims its part.
        /// </summary>
        private static WinConfig[] GetWinTweaks(IFrameBase frame, WinTweakType tweakType)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetTweaks ->");
            List<WinConfig> configList = new List<WinConfig>();
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Tweaks type: {0}", Enum.GetName(typeof(WinTweakType), tweakType)));
            // Drives, for example, selects //modules/tweaks/win/tweak[@tweaktype='drives'].
            string selectPath = string.Format(@"//modules/tweaks/win/tweak[@tweaktype='{0}']", 
                Enum.GetName(typeof(WinTweakType), tweakType).ToLower());
            XmlNodeList xmlNodeList = BaseConfig.TweakResource.SelectNodes(selectPath);
            object obj = null;
            int intNoReg = 0;
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (xmlNode == null)
                    continue;
                WinConfig winConfig = new WinConfig();
                // Each node needs name, mainkey, subkey, keyname and default attributes; a missing
                // one makes the indexer return null, and .Value then throws out of the whole call.
                winConfig.Name = xmlNode.Attributes["name"].Value;
                winConfig.MainKey = RegistryFunctions.ConvertString2RegistryKey(xmlNode.Attributes["mainkey"].Value);
                winConfig.SubKey = xmlNode.Attributes["subkey"].Value;
                winConfig.KeyName = xmlNode.Attributes["keyname"].Value;
                winConfig.Default = xmlNode.Attributes["default"].Value;
                // ResourceManager.GetString returns null when no string is keyed by Name.
                winConfig.Text = Evrefen.Tweak.Resources.WinConfigTexts.ResourceManager.GetString(winConfig.Name);
                winConfig.TweakType = tweakType;

                Trace.WriteLine(null, TraceLevel.Verbose,
                    string.Format("Get Registry value of: {0}", winConfig.Name));

                if (tweakType != WinTweakType.Drives)
                {
                    obj = frame.RegistryFunction.GetRegistryValue(
                        winConfig.MainKey, winConfig.SubKey, winConfig.KeyName);

                    // For this binary default, a missing value becomes 9999 rather than Default;
                    // the instance SetTweakOptions treats 9999 with this default as a request to
                    // delete the value.
                    if (winConfig.Default != null
                        && winConfig.Default.ToString().Equals("28 00 00 00"))
                        obj = obj == null ? 9999 : obj;

                    // Because the two version tests are joined with ||, this entry is dropped on
                    // every version other than WindowsVista.
                    if (winConfig.Name.Equals("NoUserNameInStartMenu")
                        && (frame.Windows.WindowsVersionType != WinOSName.WindowsVista
                        || frame.Windows.WindowsVersionType == WinOSName.Windows7))
                        continue;

                    // A missing value falls back to Default, so the entry reads as unchanged.
                    winConfig.KeyValue = obj == null ? winConfig.Default : obj;
                }
                else
                {
                    // The name without its first two characters is the drive key. It is looked up
                    // among local drives, then network connections, and a name found in neither is
                    // skipped.
                    if (frame.Windows.AvailableLocalDrives.Contains(winConfig.Name.Remove(0, 2)))
                    {   
                        LogicalDisk tmpDisk = frame.Windows.AvailableLocalDrives
                            [winConfig.Name.Remove(0, 2)];
                        // Tag keeps the drive object. The description follows the drive type, and
                        // a type not listed leaves Description null.
                        winConfig.Tag = tmpDisk;
                        switch (tmpDisk.DriveType)
                        {
                            case DriveTypeValues.CD: 
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.CDDrive;
                                break;
                            case DriveTypeValues.Local_Disk:
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.LocalDrive;
                                break;
                            case DriveTypeValues.Network_Disk: 
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.NetworkDrive;
                                break;
                            case DriveTypeValues.RAM_Disk: 
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.RAMDrive;
                                break;
                            case DriveTypeValues.Removable_Disk: 
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.RemovableMedium;
                                break;
                            case DriveTypeValues.Unknown: 
                                winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.UnknownDriveType;
                                break;
                        }
                    }
                    else if (frame.Windows.AvailableNetworkConnections.Contains(winConfig.Name.Remove(0, 2)))
                    {
                        winConfig.Tag = frame.Windows.AvailableNetworkConnections
                            [winConfig.Name.Remove(0, 2)];
                        winConfig.Description = Evrefen.Tweak.Resources.WinConfigTexts.NetworkDrive;
                    }
                    else
                        continue;

                    // The mask is read on the first drive that reaches here and then reused, since
                    // obj stays set; if the value is missing, obj stays null and the read repeats.
                    // Only an int value sets intNoReg; otherwise it stays 0, and drives with a
                    // positive default come out as not disabled.
                    if (obj == null)
                    {
                        obj = frame.RegistryFunction.GetRegistryValue(
                            winConfig.MainKey, winConfig.SubKey, winConfig.KeyName);

                        Trace.WriteLine(null, TraceLevel.Verbose,
                            string.Format("NoDrives Registry Value {0}", obj));

                        if (obj != null && (obj) is int)
                            intNoReg = Convert.ToInt32(obj);
                    }

                    // Default must be a decimal integer string here, or Convert throws.
                    int intDef = Convert.ToInt32(winConfig.Default);
                                 
                    // Greedy subtraction: a drive counts as disabled when the remaining mask is at
                    // least its default, which is then removed, so the outcome depends on the
                    // order of the XML nodes. With mask 12 and defaults 8 then 4, both are
                    // disabled and the mask goes 12, 4, 0.
                    if (MathDrives(intDef, intNoReg))
                    {
                        winConfig.KeyValue = (intNoReg - intDef) < 0 ? 0 : winConfig.Default;
                        Trace.WriteLine(null, TraceLevel.Verbose,
                            string.Format("Drive {0} disabled", winConfig.Name));
                        intNoReg -= intDef;
                    }
                    else
                        winConfig.KeyValue = 0;
                }
                configList.Add(winConfig);   
            }
            Trace.WriteLine(null, TraceLevel.Info, "GetTweaks <-");
            return configList.ToArray();
        }

        /// <summary>
        /// True when regValue is at least defaultValue; (4, 12) gives true and (8, 4) gives false.
        /// </summary>
        private static bool MathDrives(int defaultValue, int regValue)
        {
            return ((regValue - defaultValue) >= 0);
        }

        /// <summary>
        /// Writes a whole list: non-drive entries are applied one by one, while drive entries are
        /// summed into one mask. Does nothing for a null list or frame.
        /// </summary>
        public static void SetTweakOptions(IFrameBase frame, IEnumerable<WinConfig> winConfigList)
        {
            if (winConfigList == null || frame == null)
                return;
            int intHideDrives = 0;
            WinConfig currCfg = null;

            foreach (WinConfig winConfig in winConfigList)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("SetTweak -> {0}", winConfig));
                if (winConfig.TweakType == WinTweakType.Drives)
                {
                    int tmpVal;
                    // A KeyValue that does not parse as an int adds 0, since TryParse leaves
                    // tmpVal at 0; drive values 4, 8 and 0 sum to 12.
                    int.TryParse(winConfig.KeyValue.ToString(), out tmpVal);
                    intHideDrives += tmpVal;
                    // Only the last drive entry is kept; its MainKey, SubKey and KeyName decide
                    // where the summed mask is written.
                    currCfg = winConfig;
                }
                else
                    winConfig.SetTweakOptions(frame);
                Trace.WriteLine(null, TraceLevel.Verbose, "SetTweak <-");
            }
            // Runs after the loop so the mask is complete; with no drive entries currCfg stays
            // null and HideDrives does nothing.
            HideDrives(frame, currCfg, intHideDrives);
        }

        /// <summary>
        /// Writes or deletes this entry's own value. A KeyName starting with NC_ also gets a
        /// companion int value NC_EnableAdminProhibits = 1 under the same key, written or deleted
        /// together with the entry.
        /// </summary>
        public override void SetTweakOptions(IFrameBase frame)
        {
            if (frame == null)
                throw new ArgumentNullException("frame");

            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("SetTweak -> {0}", this));

            RegKey newRegValue = new RegKey();
            newRegValue.MainKey = MainKey;
            newRegValue.SubKey = SubKey;
            newRegValue.KeyName = @"NC_EnableAdminProhibits";
            newRegValue.KeyValue = 1;
            newRegValue.KeyType = typeof(int);

            bool blnNewRegValue = false;

            if (KeyName != null && KeyName.StartsWith("NC_"))
                blnNewRegValue = true;

            // Deletes the value when the entry is unchanged: KeyValue is the same object as
            // Default, or it is the 9999 placeholder GetWinTweaks uses for the "28 00 00 00"
            // default. Anything else is written.
            if ((object)KeyValue == (object)Default ||
                ((KeyValue is int)
                && ((int)(object)KeyValue == 9999) && Default.ToString().Equals("28 00 00 00")))
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "delete key");
                frame.RegistryFunction.DelRegistryValue(this);
                if (blnNewRegValue)
                    frame.RegistryFunction.DelRegistryValue(newRegValue);
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "set value");
                frame.RegistryFunction.SetRegistryValue(this);
                if (blnNewRegValue)
                    frame.RegistryFunction.SetRegistryValue(newRegValue);
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "SetTweak <-");
        }

        /// <summary>
        /// Stores the summed drive mask at winConfig's location: 0 deletes the value, and any other
        /// number is written as an int. Exceptions are logged and swallowed, so a failed write does
        /// not reach the caller.
        /// </summary>
        private static void HideDrives(IFrameBase frame, WinConfig winConfig, int value)
        {
            if (frame == null || winConfig == null)
                return;
                
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, string.Format("HideDrives Value: {0}", value));
                if (value == 0)
                {
                    frame.RegistryFunction.DelRegistryValue(
                        winConfig.MainKey, winConfig.SubKey, winConfig.KeyName);
                }
                else
                {
                    frame.RegistryFunction.SetRegistryValue(winConfig.MainKey, winConfig.SubKey, 
                        winConfig.KeyName, value);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }        
    }
}
