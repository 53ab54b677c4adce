/*
 * Declares an assembly-level attribute that carries the web location of the update file, and a
 * static helper that reads descriptive attributes. Each helper getter looks up one attribute on
 * Assembly.GetExecutingAssembly(), which is the assembly containing this code and not necessarily
 * the program being run. When the attribute is present, the getter returns its value. When it is
 * absent, most getters return an empty string instead. The product getter falls back to
 * Application.ProductName. The version getter reads Application.ProductVersion without consulting
 * any attribute.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.Lima.Attributs;

namespace Evrefen.Update.Attributs {
    /// <summary>
    /// CustomAttribute um die Webseite von welcher das UpdateFile geladen werden kann
    /// anzugeben
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyWWWUpdateFileAttribute : Attribute {
        /// <summary>
        /// This field holds the string given in the assembly-level declaration, and it can only be
        /// set through the constructor.
        /// </summary>
        private String _value;

        public String Value {
            get { return _value; }
        }

        /// <summary>
        /// The value is stored as given with no check, so a declaration made with null makes
        /// GetWWWUpdateFileAttribute return null rather than an empty string.
        /// </summary>
        public AssemblyWWWUpdateFileAttribute(String value) {
            _value = value;
        }
    }


    /// <summary>
    /// Klasse zum Auslesen der Programmattribute.
    /// </summary>
    public class GetAssemblyAttributs {
        #region Eigenschaften 
        /// <summary>
        /// Attribute.GetCustomAttribute returns null when the assembly lacks the attribute. This
        /// getter and those below turn that null into a default instead of failing.
        /// </summary>
        internal static String GetCopyrightAttribut() {
            AssemblyCopyrightAttribute myCopyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            if (myCopyright != null) {
                return myCopyright.Copyright;
            } else {
                return "";
            }
        }

        internal static String GetTrademarkAttribut() {
            AssemblyTrademarkAttribute oTradeMark = (AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTrademarkAttribute));
            if (oTradeMark != null) {
                return oTradeMark.Trademark;
            } else {
                return "";
            }
        }

        /// <summary>
        /// This is the only getter with a non-empty fallback: without an AssemblyProductAttribute
        /// it uses Application.ProductName.
        /// </summary>
        internal static String GetProductAttribut() {
            AssemblyProductAttribute oProduct = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
            if (oProduct != null) {
                return oProduct.Product;
            } else {
                return Application.ProductName;
            }
        }

        internal static String GetCompanyAttribut() {
            AssemblyCompanyAttribute oCompany = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute));
            if (oCompany != null) {
                return oCompany.Company;
            } else {
                return "";
            }
        }

        internal static String GetDescriptionAttribut() {
            AssemblyDescriptionAttribute oDescription = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute));
            if (oDescription != null) {
                return oDescription.Description;
            } else {
                return "";
            }
        }

        internal static String GetTitleAttribut() {
            AssemblyTitleAttribute oTitle = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
            if (oTitle != null) {
                return oTitle.Title;
            } else {
                return "";
            }
        }

        /// <summary>
        /// The attribute types read here and in the next three getters come from the imported
        /// Evrefen.Lima.Attributs namespace. Like this file's own attribute, each is read through
        /// its Value property.
        /// </summary>
        internal static String GetApplicationTitleAttribut() {
            AssemblyApplicationTitleAttribute oAssemblyValue = (AssemblyApplicationTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyApplicationTitleAttribute));
            if (oAssemblyValue != null) {
                return oAssemblyValue.Value;
            } else {
                return "";
            }
        }

        internal static String GetInfoEMailAttribut() {
            AssemblyInfoEMailAttribute oAssemblyValue = (AssemblyInfoEMailAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInfoEMailAttribute));
            if (oAssemblyValue != null) {
                return oAssemblyValue.Value;
            } else {
                return "";
            }
        }

        internal static String GetSupportEMailAttribut() {
            AssemblySupportEMailAttribute oAssemblyValue = (AssemblySupportEMailAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblySupportEMailAttribute));
            if (oAssemblyValue != null) {
                return oAssemblyValue.Value;
            } else {
                return "";
            }
        }


        internal static String GetWWWAttribut() {
            AssemblyWWWAttribute oAssemblyValue = (AssemblyWWWAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWAttribute));
            if (oAssemblyValue != null) {
                return oAssemblyValue.Value;
            } else {
                return "";
            }
        }

        /// <summary>
        /// This reads the attribute declared at the top of this file. The lookup targets the
        /// executing assembly, so the attribute has to be applied to the assembly that contains
        /// this class.
        /// </summary>
        internal static String GetWWWUpdateFileAttribute() {
            AssemblyWWWUpdateFileAttribute oAssemblyValue = (AssemblyWWWUpdateFileAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyWWWUpdateFileAttribute));
            if (oAssemblyValue != null) {
                return oAssemblyValue.Value;
            }
            else {
                return "";
            }
        }

        /// <summary>
        /// Unlike the other getters, this one inspects no attribute and has no empty-string
        /// fallback.
        /// </summary>
        internal static String GetVersionAttribut() {
            return Application.ProductVersion;
        }
        #endregion

    }
}
