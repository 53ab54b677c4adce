using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Xml;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Tweak.Resources;
namespace Evrefen.Tweak
{
    [Serializable]
    public abstract class BaseConfig : RegKey
    {
        //XML Document
        private static XmlDocument _tweakResource;

        protected static XmlDocument TweakResource
        {
            get
            {
                // Loaded once and cached for all subclasses; if the embedded resource is missing
                // the document stays empty and every node query returns no matches.
                if (_tweakResource == null)
                {
                    _tweakResource = new XmlDocument();
                    Stream str = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.Tweak.Resources.TweakSettings.xml");
                    if (str != null)
                    {
                        _tweakResource.Load(str);
                        str.Close();
                    }
                }
                return _tweakResource;
            }
        }

        public abstract void Change(bool newValue);
        public abstract void SetTweakOptions(IFrameBase frame);

        ///<summary>
        /// Name
        /// - Get / Set
        /// - Default = null
        ///</summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        ///<summary>
        /// Tag
        /// - Get / Set
        /// - Default = null
        ///</summary>
        private object _tag;
        public virtual object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Default
        /// - Get / Set
        /// - Default = null
        /// </summary>
        private object _default;
        public object Default
        {
            get { return _default; }
            set { _default = value; }
        }
    }

    [Serializable]
    public class IESearchProvider : BaseConfig
    {

        private string _url;
        private string _urlspecial;
        private bool _current_setting;
        private bool _search_asst;

        public string URLSpecial
        {
            get { return _urlspecial; }
            set { _urlspecial = value; }
        }

        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        public bool CurrentSetting
        {
            get { return _current_setting; }
            set { _current_setting = value; }
        }

        public bool SearchAsst
        {
            get { return _search_asst; }
            set { _search_asst = value; }
        }

        /// <summary>
        /// Builds one provider per search node in the embedded XML, in document order, and marks
        /// the one matching the current registry settings.
        /// </summary>
        public static IESearchProvider[] GetTweakOptions(IFrameBase frame)
        {
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "GetTweakOptions ->");
            System.Collections.Generic.List<IESearchProvider> modelist = new System.Collections.Generic.List<IESearchProvider>();
            object reg_url = frame.RegistryFunction.GetRegistryValue(
                Microsoft.Win32.Registry.LocalMachine,
                "Software\\Microsoft\\Internet Explorer\\Search",
                "CustomizeSearch");
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, String.Format("Reg Url: {0}", reg_url));
            object reg_asst = frame.RegistryFunction.GetRegistryValue(
                Microsoft.Win32.Registry.CurrentUser,
                "Software\\Microsoft\\Internet Explorer\\Main",
                "Use Search Asst");
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, String.Format("Reg Asst: {0}", reg_asst));
            bool sa = false;
            if (reg_asst != null)
            {
                // Only the text "yes", in any case, turns the search assistant flag on; a missing
                // value or anything else leaves it off.
                sa = reg_asst.ToString().Equals("yes", StringComparison.InvariantCultureIgnoreCase);

            }

            bool found = false;
            XmlNodeList nl = TweakResource.SelectNodes("//modules/searches/search");
            foreach (XmlNode node in nl)
            {
                IESearchProvider m = new IESearchProvider();
                // Each search node must carry url, urlspecial and name attributes; a missing one
                // makes the indexer return null and this throws.
                m.URL = node.Attributes["url"].Value;
                m.URLSpecial = node.Attributes["urlspecial"].Value;
                // The name attribute is a key into IESearchProviderTexts, so Name is the resource
                // text; the "WinXP" comparisons below depend on what that text is.
                m.Name = IESearchProviderTexts.ResourceManager.GetString(node.Attributes["name"].Value);
                m.SearchAsst = false;
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, m.Name);

                if (reg_url != null)
                {
                    // An entry with an empty url attribute takes the CustomizeSearch registry
                    // value as its URL, so its URL reflects the current machine setting rather
                    // than a shipped address.
                    if (m.URL.Equals(String.Empty))
                    {
                        if (m.URL.Length == 0)
                        {
                            m.URL = reg_url.ToString();
                        }
                    }
                    else
                        if (m.URLSpecial.Equals(reg_url.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A matching "WinXP" entry counts as current only when "Use Search
                            // Asst" is "yes"; any other matching entry counts only when it is not,
                            // since both can share the same URLSpecial.
                            if (m.Name.Equals("WinXP", StringComparison.InvariantCultureIgnoreCase) && sa != false)
                            {
                                m.CurrentSetting = true;
                            }
                            else
                                if (m.Name.Equals("WinXP", StringComparison.InvariantCultureIgnoreCase) == false && sa == false)
                                {
                                    m.CurrentSetting = true;
                                }
                                else
                                    m.CurrentSetting = false;

                            found = true;
                        }
                }
                modelist.Add(m);
            }

            // When no provider's URLSpecial matches the machine-wide CustomizeSearch value, the
            // first provider in the XML list is marked current; with a match it is left as set
            // above. Throws if the XML yields no search nodes, because the list is then empty.
            if (!found) modelist[0].CurrentSetting = true;
            Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, "GetTweakOptions <-");
            return modelist.ToArray();
        }


        public override void SetTweakOptions(IFrameBase frame)
        {
            if (frame == null) throw new ArgumentNullException("frame");
            try
            {
                // "WinXP" switches the user to the search assistant and turns the custom URL off;
                // every other provider does the reverse.
                if (Name.Equals("WinXP", StringComparison.InvariantCultureIgnoreCase))
                {
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.CurrentUser,
                        "Software\\Microsoft\\Internet Explorer\\Main",
                        "Use Search Asst",
                        "yes");
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.CurrentUser,
                        "Software\\Microsoft\\Internet Explorer\\Main",
                        "Use Custom Search URL",
                        "no");
                }
                else
                {
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.CurrentUser,
                        "Software\\Microsoft\\Internet Explorer\\Main",
                        "Use Search Asst",
                        "no");
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.CurrentUser,
                        "Software\\Microsoft\\Internet Explorer\\Main",
                        "Use Custom Search URL",
                        "yes");
                }
                // The per-user search bar URL is written for every user, admin or not.
                frame.RegistryFunction.SetRegistryValue(
                    Microsoft.Win32.Registry.CurrentUser,
                    "Software\\Microsoft\\Internet Explorer\\Main",
                    "Search Bar", URL);

                // Machine-wide keys are written only for administrators; GetTweakOptions reads
                // CustomizeSearch from there, so for other users the current setting shown does
                // not change.
                if (frame.Windows.UserIsAdmin)
                {
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.LocalMachine,
                        "Software\\Microsoft\\Internet Explorer\\Search",
                        "SearchAssistant",
                        URL);

                    // URLSpecial is stored here because GetTweakOptions matches providers against
                    // this value.
                    frame.RegistryFunction.SetRegistryValue(
                        Microsoft.Win32.Registry.LocalMachine,
                        "Software\\Microsoft\\Internet Explorer\\Search",
                        "CustomizeSearch",
                        URLSpecial);
                }
            }
            catch (Exception ex)
            {
                // Registry write failures are only traced, so earlier writes in this method stay
                // in place and the caller sees no error.
                Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        public override void Change(bool newValue)
        {
        }
    }
}
