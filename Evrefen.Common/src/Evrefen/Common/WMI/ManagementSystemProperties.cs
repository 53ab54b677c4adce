/*
 * Exposes the WMI system properties of a wrapped management object as typed, read-only properties.
 * These are the double-underscore ones, such as __CLASS and __PATH. Each getter looks up its value
 * on the held object when it is read, so nothing is cached. The type converter and Browsable
 * attributes let a property grid show these values as an expandable node.
 */
using System;
using System.ComponentModel;
using System.Management;

namespace Evrefen.Common.WMI
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ManagementSystemProperties
    {
        /// <summary>
        /// Set once by the constructor; every getter indexes into it by system-property name.
        /// </summary>
        private ManagementBaseObject _privateLateBoundObject;
        public ManagementSystemProperties(System.Management.ManagementBaseObject ManagedObject)
        {
            _privateLateBoundObject = ManagedObject;
        }

        [Browsable(true)]
        public Int32 GENUS
        {
            get
            {
                // The unboxing cast needs an exact boxed Int32, so a null value throws instead of
                // giving zero, while the string getters pass null through.
                return (Int32)_privateLateBoundObject["__GENUS"];
            }
        }

        [Browsable(true)]
        public string CLASS
        {
            get
            {
                return (string)_privateLateBoundObject["__CLASS"];
            }
        }

        [Browsable(true)]
        public string SUPERCLASS
        {
            get
            {
                return (string)_privateLateBoundObject["__SUPERCLASS"];
            }
        }

        [Browsable(true)]
        public string DYNASTY
        {
            get
            {
                return (string)_privateLateBoundObject["__DYNASTY"];
            }
        }

        [Browsable(true)]
        public string RELPATH
        {
            get
            {
                return (string)_privateLateBoundObject["__RELPATH"];
            }
        }

        [Browsable(true)]
        public int PROPERTY_COUNT
        {
            get
            {
                return (int)_privateLateBoundObject["__PROPERTY_COUNT"];
            }
        }
        [Browsable(true)]
        public string[] DERIVATION
        {
            get
            {
                // WMI lists the class's ancestors here, nearest parent first.
                return (string[])_privateLateBoundObject["__DERIVATION"];
            }
        }

        [Browsable(true)]
        public string SERVER
        {
            get
            {
                return (string)_privateLateBoundObject["__SERVER"];
            }
        }

        [Browsable(true)]
        public string NAMESPACE
        {
            get
            {
                return (string)_privateLateBoundObject["__NAMESPACE"];
            }
        }

        [Browsable(true)]
        public string PATH
        {
            get
            {
                return (string)_privateLateBoundObject["__PATH"];
            }
        }
    }
}
