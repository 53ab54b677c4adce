/*
 * Reads facts about the entry assembly, the executable that started the process. GetDummyFile
 * returns the string stored under the key "dummyfile" in an embedded .resources stream whose name
 * contains evrefen.components.resources. GetName returns the entry assembly's simple name.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;

namespace Evrefen.Lic
{
    internal sealed class EntryAssembly
    {
        internal string GetDummyFile()
        {
            string filePath = null;
            try
            {
                var assembly = Assembly.GetEntryAssembly();
                // There is no entry assembly when the process was started from unmanaged code, for
                // example.
                if (assembly == null)
                {
                    return null;
                }

                string[] manifestNames = assembly.GetManifestResourceNames();
                foreach (var dllNames in manifestNames)
                {
                    // The name is matched case-insensitively as a substring anywhere in the
                    // resource name.
                    if (dllNames.IndexOf("evrefen.components.resources", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        var rStream = assembly.GetManifestResourceStream(dllNames);
                        if (rStream == null)
                        {
                            return null;
                        }

                        using (var resources = new ResourceReader(rStream))
                        {
                            var dictionaryEnumerator = resources.GetEnumerator();
                            while (dictionaryEnumerator.MoveNext())
                            {
                                if (dictionaryEnumerator.Key != null && dictionaryEnumerator.Key.Equals("dummyfile"))
                                {
                                    filePath = dictionaryEnumerator.Value.ToString();
                                    break;
                                }
                            }
                        }
                        // Only the first matching resource is examined, even if it lacks the key.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }
            return filePath;
        }

        internal string GetName()
        {
            // Assumes an entry assembly exists; without one, this call fails.
            return Assembly.GetEntryAssembly().GetName().Name;
        }
    }
}
