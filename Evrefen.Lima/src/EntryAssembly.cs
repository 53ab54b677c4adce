/*
 * Reads data from the running process's entry assembly and keeps no state between calls.
 * GetDummyFile walks the manifest resource names, opens the first whose name matches as a compiled
 * resources stream, and enumerates its entries for a single key. GetName returns the entry
 * assembly's simple name.
 */
using System;

using System.Reflection;
using System.Resources;
using System.IO;
using System.Collections;

namespace Evrefen.Lima
{
    class EntryAssembly
    {
        /// <summary>
        /// Returns the "dummyfile" value from the first embedded resource whose name contains
        /// "evrefen.components.resources", ignoring case. Returns null if no such resource or key
        /// exists, or if anything throws; errors are traced, not rethrown.
        /// </summary>
        internal String GetDummyFile()
        {
            String lRetVal = null;

            try
            {
                String[] lResources = Assembly.GetEntryAssembly().GetManifestResourceNames();
                for (int i = 0; i < lResources.Length; i++)
                {
                    if (lResources[i].IndexOf("evrefen.components.resources", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        Stream stream = Assembly.GetEntryAssembly().GetManifestResourceStream(lResources[i]);

                        // A null stream ends the method at once instead of trying later matching
                        // resources.
                        if (stream == null)
                            return null;

                        // Disposing the reader also closes the resource stream.
                        using (IResourceReader reader = new ResourceReader(stream))
                        {
                            IDictionaryEnumerator enumerator = reader.GetEnumerator();

                            while (enumerator.MoveNext() == true)
                            {
                                // Keys are compared with object.Equals, which is case-sensitive,
                                // unlike the resource-name match.
                                if (enumerator.Key.Equals("dummyfile"))
                                {
                                    lRetVal = enumerator.Value.ToString();
                                    break;
                                }
                            }

                            // Stops after the first matching resource, so a missing key still
                            // returns null without checking others.
                            break;
                        }

                    }
                }
            }
            catch (Exception ex) { Common.Trace.WriteLine((System.Windows.Forms.IWin32Window)null, System.Diagnostics.TraceLevel.Error, ex, "GetDemoFile"); }

            return lRetVal;
        }

        internal String GetName()
        {
            AssemblyName name = Assembly.GetEntryAssembly().GetName();

            return name.Name;
        }
    }
}
