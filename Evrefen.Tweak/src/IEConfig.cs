/*
 * Reads the tweak definitions of one IETweakType from the XML tweak resource and builds an
 * IEConfig for each, filled with the current registry value or its default. Change then sets
 * KeyValue from a yes/no choice, and SetTweakOptions writes the result back through the frame's
 * registry functions. When the value equals the default, it deletes the registry value instead of
 * writing it. GetTweakOptions is what fills the keys, Default and KeyValue, so objects built by
 * the bare constructor have none of these until they are set.
 */
namespace Evrefen.Tweak
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using system = System;

    using Common;
    using Common.RegistryLib;

    using Tweak.Resources;
    using resources = Tweak.Resources;

    [Serializable]
    public class IEConfig : BaseConfig
    {
        private IETweakType _ieTweakType;
        private string _text;

        #region Constructors

        public IEConfig()
        {
        }
        #endregion

        #region Properties

        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
            }
        }


        public IETweakType IETweakType
        {
            get
            {
                return this._ieTweakType;
            }
            set
            {
                this._ieTweakType = value;
            }
        }
        #endregion

        #region Member Functions

        /// <summary>
        /// True flips a 0/1 int default: Default 0 gives KeyValue 1, and Default 1 gives 0. False,
        /// or any other Default such as int 2 or a string, puts KeyValue back to Default.
        /// </summary>
        public override void Change(bool newValue)
        {
            if (newValue && this.Default is int && (int)this.Default == 0)
            {
                this.KeyValue = 1;
            }
            else if (newValue && this.Default is int && (int)this.Default == 1)
            {
                this.KeyValue = 0;
            }
            else
            {
                this.KeyValue = this.Default;
            }
        }

        /// <summary>
        /// Returns one IEConfig per node that read without error, and never null. A failing node is
        /// traced and skipped. An error outside the loop returns whatever was collected so far.
        /// </summary>
        public static IEConfig[] GetTweakOptions(IFrameBase frame, IETweakType tweakType)
        {
            var ieConfigs = new List<IEConfig>();

            try
            {
                Trace.WriteLine(null, system::Diagnostics.TraceLevel.Info, "GetTweakOptions ->");

                // The enum name is lowered, so the tweaktype attribute must be written in
                // lowercase to match.
                string xpath = string.Format("//modules/tweaks/ie/tweak[@tweaktype='{0}']", Enum.GetName(typeof(IETweakType), tweakType).ToLower());
                var nodes = TweakResource.SelectNodes(xpath);



                foreach (XmlNode node in nodes)
                {
                    try
                    {
                        var tweakItem = new IEConfig();

                        // A missing attribute makes .Value throw; the inner catch then skips only
                        // this node.
                        tweakItem.Name = node.Attributes["name"].Value;
                        tweakItem.MainKey = RegistryFunctions.ConvertString2RegistryKey(node.Attributes["mainkey"].Value);
                        tweakItem.SubKey = node.Attributes["subkey"].Value;
                        tweakItem.KeyName = node.Attributes["keyname"].Value;
                        // A one-character default is parsed as an int: "1" gives 1, while a
                        // non-digit such as "x" fails TryParse and leaves 0. Longer defaults are
                        // kept as strings.
                        if (node.Attributes["default"].Value.Length == 1)
                        {
                            int defaultValue;

                            int.TryParse(node.Attributes["default"].Value, out defaultValue);
                            tweakItem.Default = defaultValue;
                        }
                        else
                        {
                            tweakItem.Default = node.Attributes["default"].Value;
                        }
                        // ResourceManager.GetString returns null when no entry has this Name,
                        // leaving Text null.
                        tweakItem.Text = IEConfigTexts.ResourceManager.GetString(tweakItem.Name);
                        tweakItem.IETweakType = tweakType;


                        object registryValue = frame.RegistryFunction.GetRegistryValue(tweakItem.MainKey, tweakItem.SubKey, tweakItem.KeyName);
                        Trace.WriteLine(null, system::Diagnostics.TraceLevel.Verbose, string.Format("Reg Value: {0}", registryValue));
                        // A value found in the registry wins; when it is absent, KeyValue starts
                        // at Default.
                        tweakItem.KeyValue = registryValue != null ? registryValue : tweakItem.Default;

                        ieConfigs.Add(tweakItem);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, system::Diagnostics.TraceLevel.Error, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, system::Diagnostics.TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, system::Diagnostics.TraceLevel.Info, "GetTweakOptions <-");
            }


            return ieConfigs.ToArray();
        }

        /// <summary>
        /// Throws ArgumentNullException for a null frame before touching the registry.
        /// </summary>
        public override void SetTweakOptions(IFrameBase frame)
        {
            if (frame == null) throw new system::ArgumentNullException("frame");

            Trace.WriteLine(null, system::Diagnostics.TraceLevel.Verbose, string.Format("SetTweak -> {0}", this));
            // Uses == on the two values. When they are equal, the registry value is removed rather
            // than stored, so the default is kept by absence.
            if (this.KeyValue == this.Default)
            {
                Trace.WriteLine(null, system::Diagnostics.TraceLevel.Verbose, "delete key");
                frame.RegistryFunction.DelRegistryValue(this);
            }
            else
            {
                Trace.WriteLine(null, system::Diagnostics.TraceLevel.Verbose, "set value");
                frame.RegistryFunction.SetRegistryValue(this);
            }

            Trace.WriteLine(null, system::Diagnostics.TraceLevel.Verbose, "SetTweak <-");
        }
        #endregion

    }
}
