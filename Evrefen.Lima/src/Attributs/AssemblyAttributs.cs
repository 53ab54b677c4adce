/*
 * Declares three assembly-level attributes and a static reader that pulls product metadata out of
 * assembly attributes for the rest of the library. Each string getter asks the executing assembly,
 * the one that contains this code, for one attribute type and returns its text, or an empty string
 * when the attribute is not applied. The demo-days getter differs: it looks in the entry
 * executable first, falls back to this assembly, and returns 30 when no value is declared. The
 * getters share no state and can be called in any order.
 */
using System;
using System.Reflection;

using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;

namespace Evrefen.Lima.Attributs
{
    /// <summary>
    /// Carries one title string from the assembly attribute list, which GetApplicationTitleAttribut
    /// returns. AllowMultiple keeps its default of false, so an assembly can hold at most one,
    /// which keeps the single-result lookup below unambiguous.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyApplicationTitleAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value ; } }

        public AssemblyApplicationTitleAttribute(String value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// Holds one string, read back unchanged by GetDemoFileAttribut.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyDemoFileAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyDemoFileAttribute(String value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// Holds a whole number of days, stored as given even when zero or negative.
    /// GetDemoDaysAttribut reads it and uses 30 when the attribute is absent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyDemoDaysAttribute : Attribute
    {
        private Int32 _value;

        public Int32 Value { get { return _value; } }

        public AssemblyDemoDaysAttribute(Int32 value)
        {
            _value = value;
        }
    }

    public static class GetAssemblyAttributs
    {
        /// <summary>
        /// Attribute.GetCustomAttribute returns null when the attribute is missing, and the null
        /// test turns that into an empty string. The other string getters below repeat this
        /// pattern, each with its own attribute type and property.
        /// </summary>
        internal static String GetCopyrightAttribut()
        {
            AssemblyCopyrightAttribute attr = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            if (attr != null)
                return (attr.Copyright);
            return (String.Empty);
        }

        internal static String GetTrademarkAttribut()
        {
            AssemblyTrademarkAttribute attr = (AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTrademarkAttribute));
            if (attr != null)
                return (attr.Trademark);
            return (String.Empty);
        }

        internal static String GetProductAttribut()
        {
            AssemblyProductAttribute attr = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
            if (attr != null)
                return (attr.Product);
            return (String.Empty);
        }

        internal static String GetCompanyAttribut()
        {
            AssemblyCompanyAttribute attr = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute));
            if (attr != null)
                return (attr.Company);
            return (String.Empty);
        }

        internal static String GetDescriptionAttribut()
        {
            AssemblyDescriptionAttribute attr = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute));
            if (attr != null)
                return (attr.Description);
            return (String.Empty);
        }

        internal static String GetTitleAttribut()
        {
            AssemblyTitleAttribute attr = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
            if (attr != null)
                return (attr.Title);
            return (String.Empty);
        }

        /// <summary>
        /// The custom attributes from AssemblyInfoAttributs.cs are read the same way, and each
        /// exposes its text through Value.
        /// </summary>
        internal static String GetInfoEMailAttribut()
        {
            AssemblyInfoEMailAttribute attr = (AssemblyInfoEMailAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInfoEMailAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetSupportEMailAttribut()
        {
            AssemblySupportEMailAttribute attr = (AssemblySupportEMailAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblySupportEMailAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetWWWAttribut()
        {
            AssemblyWWWAttribute attr = (AssemblyWWWAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetWWWOrderAttribut()
        {
            AssemblyWWWOrderAttribute attr = (AssemblyWWWOrderAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWOrderAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetWWWNewCustomerAttribut()
        {
            AssemblyWWWNewCustomerAttribute attr = (AssemblyWWWNewCustomerAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWNewCustomerAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetWWWGetLicenseAttribut()
        {
            AssemblyWWWGetLicenseAttribute attr = (AssemblyWWWGetLicenseAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWGetLicenseAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static String GetApplicationTitleAttribut()
        {
            AssemblyApplicationTitleAttribute attr = (AssemblyApplicationTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyApplicationTitleAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        /// <summary>
        /// The version comes from the assembly name rather than from an attribute. Version.ToString
        /// joins the components that were set, separated by dots.
        /// </summary>
        internal static String GetVersionAttribut()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            if (version != null)
                return (version.ToString());
            return (String.Empty);
        }

        internal static String GetDemoFileAttribut()
        {
            AssemblyDemoFileAttribute attr = (AssemblyDemoFileAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDemoFileAttribute));
            if (attr != null)
                return (attr.Value);
            return (String.Empty);
        }

        internal static Int32 GetDemoDaysAttribut()
        {
            // GetEntryAssembly can return null when no managed executable started the process, so
            // the ?? falls back to this assembly. In a normal application the host executable's
            // own declaration wins, which lets each program set its own day count.
            AssemblyDemoDaysAttribute attr = (AssemblyDemoDaysAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(), typeof(AssemblyDemoDaysAttribute));
            if (attr != null)
                return (attr.Value);
            // Without the attribute in either assembly, the period defaults to 30 days.
            return (30);
        }
    }
}
