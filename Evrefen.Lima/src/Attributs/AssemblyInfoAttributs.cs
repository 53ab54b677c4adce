/*
 * Declares six assembly-level attributes, each storing a single string passed to its constructor
 * and exposing it through a read-only Value property. The matching getters in GetAssemblyAttributs
 * return that string, or an empty string when the attribute is not applied.
 */
using System;
using System.Security.Permissions;
using System.Security.Principal;

namespace Evrefen.Lima.Attributs
{
    /// <summary>
    /// AttributeTargets.Assembly limits this attribute and those below to the assembly attribute
    /// list. AllowMultiple stays false, so Attribute.GetCustomAttribute finds at most one instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyInfoEMailAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor; a null argument is kept and returned as null by Value.
        /// </summary>
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyInfoEMailAttribute(String value)
        {
            _value = value;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblySupportEMailAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblySupportEMailAttribute(String value)
        {
            _value = value;
        }
    }

    /// <summary>
    /// Read by GetWWWAttribut; the text is stored as given, with no format check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyWWWAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyWWWAttribute(String value)
        {
            _value = value;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyWWWGetLicenseAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyWWWGetLicenseAttribute(String value)
        {
            _value = value;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyWWWNewCustomerAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyWWWNewCustomerAttribute(String value)
        {
            _value = value;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyWWWOrderAttribute : Attribute
    {
        private String _value;

        public String Value { get { return _value; } }

        public AssemblyWWWOrderAttribute(String value)
        {
            _value = value;
        }
    }
}
