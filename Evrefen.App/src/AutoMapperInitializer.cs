/*
 * Builds an AutoMapper configuration from a sequence of profiles, adding every non-null Profile
 * and, for the interface overload, only items that are also a Profile. The reflection helpers
 * gather types from either every assembly loaded in the current domain or each DLL in the base
 * directory. Load failures in either helper contribute no types instead of throwing.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Evrefen.App
{
    public static class AutoMapperInitializer
    {
        public static MapperConfiguration Initialize(IEnumerable<IAutoMapperProfile> profiles)
            => InitializeInternal(profiles);
        public static MapperConfiguration Initialize(IEnumerable<Profile> profiles)
                 => InitializeInternal(profiles);
        private static MapperConfiguration InitializeInternal(IEnumerable<IAutoMapperProfile> profiles)
            => new MapperConfiguration(cfg =>
            {
                foreach (var profile in profiles)
                {
                    // A pattern test fails for nulls and for non-Profile implementers, so both are
                    // skipped without error.
                    if (profile is Profile p)
                        cfg.AddProfile(p);
                }
            });

        private static MapperConfiguration InitializeInternal(IEnumerable<Profile> profiles)
            => new MapperConfiguration(cfg =>
            {
                foreach (var profile in profiles)
                {
                    // Null entries are skipped, and every other profile is registered in sequence
                    // order.
                    if (profile != null)
                        cfg.AddProfile(profile);
                }
            });

        static IList<Type> TypesImplementingInterface(Type desiredType)
        {
            // Keeps only concrete classes assignable to desiredType; an interface argument, for
            // example, returns its non-abstract implementers found among the base-directory DLLs.
            return LoadAssemblyTypes().Where(type => desiredType.IsAssignableFrom(type) && type.IsClass && !type.IsAbstract).ToList();
        }
        private static IEnumerable<Type> LoadAppDomainAssemblyTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly =>
            {
                try
                {
                    return assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    for (int loaderExceptionNum = 0; loaderExceptionNum < ex.LoaderExceptions.Length; loaderExceptionNum++)
                    {
                        Exception exp = ex.LoaderExceptions[loaderExceptionNum];
                        sb.AppendFormat("LoaderException {0} => Message:{1}; Stack:{2}", loaderExceptionNum, exp.Message, ex.StackTrace);
                    }
                }
                catch (Exception)
                {
                }

                // Reached after either catch, so an assembly whose types cannot be loaded adds
                // nothing to the flattened sequence.
                return Array.Empty<Type>();
            });
        }
        private static IEnumerable<Type> LoadAssemblyTypes()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Only DLLs directly in the base directory are considered, and subfolders are not
            // searched.
            FileInfo[] files = dir.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
            var loadedTypes = new List<Type>();
            foreach (var file in files)
            {
                try
                {
                    // Any failure, such as a native DLL that is not a .NET assembly, skips that
                    // file and keeps the types gathered so far.
                    var assembly = Assembly.LoadFile(file.FullName);
                    loadedTypes.AddRange(assembly.GetTypes());
                }
                catch
                {

                }
            }
            return loadedTypes;

        }
    }

}
