using System;
using System.Collections.Generic;

namespace Evrefen.IPhoneExplorer.Media
{
    /// <summary>
    /// Class OutputFormatDetailsAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class OutputFormatDetailsAttribute : Attribute
    {
        /// <summary>
        /// Struct FormatDetail
        /// </summary>
        private struct FormatDetail
        {
            /// <summary>
            /// The extension
            /// </summary>
            public string Extension;
            /// <summary>
            /// The encoder
            /// </summary>
            public string Encoder;
        }

        /// <summary>
        /// The output cache
        /// </summary>
        private static Dictionary<OutputFormat, FormatDetail> _outputCache;
        /// <summary>
        /// The output cache lock
        /// </summary>
        private static object _outputCacheLock = new object();
        /// <summary>
        /// Gets the output cache.
        /// </summary>
        /// <value>The output cache.</value>
        private static Dictionary<OutputFormat, FormatDetail> OutputCache
        {
            // Lazy creation is only reached from inside the _outputCacheLock blocks.
            get
            {
                if (_outputCache == null)
                    _outputCache = new Dictionary<OutputFormat, FormatDetail>();

                return _outputCache;
            }
        }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        /// <value>The extension.</value>
        public string Extension { get; set; }
        /// <summary>
        /// Gets or sets the encoder.
        /// </summary>
        /// <value>The encoder.</value>
        public string Encoder { get; set; }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <param name="outputFormat">The output format.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="System.MissingFieldException">Missing OutputFormatDetailsAttribute attribute</exception>
        public static string GetExtension(OutputFormat outputFormat)
        {
            // One lock covers both the cache lookup and the fill, so concurrent callers never add
            // the same key twice.
            lock (_outputCacheLock)
            {
                // check cache content
                if (OutputCache.ContainsKey(outputFormat))
                    return OutputCache[outputFormat].Extension;

                // no cache content, search metadata
                OutputFormatDetailsAttribute[] atts = (OutputFormatDetailsAttribute[])outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false);
                // AllowMultiple is false, so zero or one attribute is possible. With zero, the
                // lock is released and MissingFieldException is thrown.
                if (atts.Length == 1)
                {
                    // Both extension and encoder are cached together, so a later GetEncoder for
                    // the same format is served from the cache.
                    FormatDetail formatDetail = new FormatDetail();
                    formatDetail.Extension = atts[0].Extension;
                    formatDetail.Encoder = atts[0].Encoder;
                    OutputCache.Add(outputFormat, formatDetail);
                    return atts[0].Extension;
                }
            }
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");
        }

        /// <summary>
        /// Gets the encoder.
        /// </summary>
        /// <param name="outputFormat">The output format.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="System.MissingFieldException">Missing OutputFormatDetailsAttribute attribute</exception>
        public static string GetEncoder(OutputFormat outputFormat)
        {
            lock (_outputCacheLock)
            {
                // check cache content
                if (OutputCache.ContainsKey(outputFormat))
                    return OutputCache[outputFormat].Encoder;

                // no cache content, search metadata
                OutputFormatDetailsAttribute[] atts = (OutputFormatDetailsAttribute[])outputFormat.GetType().GetField(outputFormat.ToString()).GetCustomAttributes(typeof(OutputFormatDetailsAttribute), false);
                if (atts.Length == 1)
                {
                    FormatDetail formatDetail = new FormatDetail();
                    formatDetail.Extension = atts[0].Extension;
                    formatDetail.Encoder = atts[0].Encoder;
                    OutputCache.Add(outputFormat, formatDetail);
                    return atts[0].Encoder;
                }
            }
            throw new MissingFieldException("Missing OutputFormatDetailsAttribute attribute");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputFormatDetailsAttribute"/> class.
        /// </summary>
        public OutputFormatDetailsAttribute()
            : base()
        {

        }
    }
}
