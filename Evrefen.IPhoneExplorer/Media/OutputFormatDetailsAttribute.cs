/*
 * Attaches a file extension and an encoder name to OutputFormat enum members and reads them back
 * by reflection. Both values for a member are cached in one shared static dictionary, guarded by a
 * single lock. GetExtension and GetEncoder share that cache, so the first call for a format stores
 * both values and later calls for either value skip reflection.
 */
using System;
using System.Collections.Generic;

namespace Evrefen.IPhoneExplorer.Media {

    /// <summary>
    /// The details of an <see cref="OutputFormat"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class OutputFormatDetailsAttribute : Attribute {

        /// <summary>
        /// Holds both values so that one reflection lookup serves both getters.
        /// </summary>
        private struct FormatDetail
        {
            public string Extension;
            public string Encoder;
        }

        private static Dictionary<OutputFormat, FormatDetail> _outputCache;

        private static Dictionary<OutputFormat, FormatDetail> OutputCache {
            // The dictionary is created on first use and is read only inside the lock.
            get { return _outputCache ?? (_outputCache = new Dictionary<OutputFormat, FormatDetail>()); }
        }

        private static readonly object _outputCacheLock = new object();

        public string Extension { get;  set; }
        public string Encoder { get; set; }

        public static string GetExtension(OutputFormat outputFormat) {
            lock(_outputCacheLock) {
                if (OutputCache.ContainsKey(outputFormat)) {
                    return OutputCache[outputFormat].Extension;
                }
                // Reads the attribute from the enum field whose name equals the value's
                // ToString(). Because AllowMultiple is false, the array holds either zero or one
                // element.
                var attributes = outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false) as OutputFormatDetailsAttribute[];
                if (attributes.Length == 1) {
                    FormatDetail detail = new FormatDetail();
                    detail.Extension = attributes[0].Extension;
                    detail.Encoder = attributes[0].Encoder;
                    OutputCache.Add(outputFormat, detail);
                    return attributes[0].Extension;                    
                }
            }
            // Reached after the lock is released when the enum member carries no
            // OutputFormatDetailsAttribute. Nothing is cached in that case, so each later call
            // repeats the reflection and throws again.
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");            
        }

        public static string GetEncoder(OutputFormat outputFormat) {
            lock(_outputCacheLock) {
                if (OutputCache.ContainsKey(outputFormat)) {
                    return OutputCache[outputFormat].Encoder;
                }
                var attributes = outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false) as OutputFormatDetailsAttribute[];
                if (attributes.Length == 1) {
                    FormatDetail detail = new FormatDetail();
                    detail.Extension = attributes[0].Extension;
                    detail.Encoder = attributes[0].Encoder;
                    OutputCache.Add(outputFormat, detail);
                    return attributes[0].Encoder;
                }
            }
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");
        }
    }
}
