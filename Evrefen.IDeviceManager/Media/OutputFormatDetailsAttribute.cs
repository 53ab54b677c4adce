/*
 * Maps an OutputFormat enum value to the extension and encoder strings set by this attribute on
 * that value's field, and caches them. GetExtension and GetEncoder share one lock and one static
 * dictionary. Whichever of them first sees a format reads the attribute by reflection and caches
 * both strings, so the other is then served from the cache. A format whose field has no such
 * attribute throws MissingFieldException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Evrefen.IDeviceManager.Media
{
    /// <summary>
    /// AllowMultiple is false, so a field has at most one attribute, which the Length == 1 checks
    /// below rely on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited=false)]
    public class OutputFormatDetailsAttribute : Attribute
    {
        private static Dictionary<OutputFormat, FormatDetail> _outputCache;
        private static object _outputCacheLock = new object();
        /// <summary>
        /// Creates the dictionary on first use; both getters read it only while holding
        /// _outputCacheLock.
        /// </summary>
        private static Dictionary<OutputFormat, FormatDetail> OutputCache
        {
            get
            {
                if (_outputCache == null)
                {
                    _outputCache = new Dictionary<OutputFormat, FormatDetail>();
                }
        
                return _outputCache;
            }
        }

        public string Extension
        {
            get;
            set;
        }

        public string Encoder
        {
            get;
            set;
        }

        /// <summary>
        /// Holds both strings, so one reflection lookup fills the cache for both getters.
        /// </summary>
        private struct FormatDetail
        {
            public string Extension;
            public string Encoder;
        }
        
        public static string GetExtension(OutputFormat outputFormat)
        {
            lock (_outputCacheLock)
            {
                if (OutputCache.ContainsKey(outputFormat))
                {
                    return OutputCache[outputFormat].Extension;
                }
                else
                {
                    // Finds the enum field whose name matches ToString(). The array cast works
                    // because GetCustomAttributes with a type returns an array of that type.
                    var detailsAttr = outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false) as OutputFormatDetailsAttribute[];
                           
                    if (detailsAttr.Length == 1)
                    {
                        var details = new FormatDetail();

                        details.Extension = detailsAttr.First().Extension;
                        details.Encoder = detailsAttr.First().Encoder;

                        // ContainsKey was checked under the same lock, so Add cannot meet a
                        // duplicate key here.
                        OutputCache.Add(outputFormat, details);

                        return detailsAttr.First().Extension;
                    }
                }

            }
            // Reached when the field carries no OutputFormatDetailsAttribute.
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");
        }

        public static string GetEncoder(OutputFormat outputFormat)
        {
            lock (_outputCacheLock)
            {
                if (OutputCache.ContainsKey(outputFormat))
                {
                    return OutputCache[outputFormat].Encoder;
                }
                else
                {
                    var detailsAttr = outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false) as OutputFormatDetailsAttribute[];

                    if (detailsAttr.Length == 1)
                    {
                        var details = new FormatDetail();

                        details.Extension = detailsAttr.First().Extension;
                        details.Encoder = detailsAttr.First().Encoder;

                        OutputCache.Add(outputFormat, details);

                        return detailsAttr.First().Encoder;
                    }
                }
            }
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");
        }
    }
}
