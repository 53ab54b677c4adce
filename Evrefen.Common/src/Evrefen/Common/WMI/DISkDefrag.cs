/*
 * Wraps WMI access to the Win32_DefragAnalysis class in the ROOT\CIMV2 namespace. DiskDefrag's
 * constructor builds a scope and a class path, creates an instance and checks that its class or
 * one of its superclasses matches. It then keeps a second instance for late-bound property reads.
 * DefragAnalysisEnumerator adapts a ManagementObject enumerator: it passes MoveNext and Reset
 * straight through and wraps the current item in a DefragAnalysis. The scope field is static, so
 * each DiskDefrag construction replaces it for every instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Management;

namespace Evrefen.Common.WMI
{
    public class DefragAnalysisEnumerator : object, IEnumerator
    {
        private ManagementObjectCollection.ManagementObjectEnumerator _managementObjectEnumerator;

        public DefragAnalysisEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
        {
            this._managementObjectEnumerator = objEnum;
        }

        /// <summary>
        /// Each read builds a new DefragAnalysis, so two reads without a MoveNext between them
        /// return separate wrappers around the same ManagementObject.
        /// </summary>
        public virtual object Current
        {
            get
            {
                return new DefragAnalysis((ManagementObject)this._managementObjectEnumerator.Current);
            }
        }

        public virtual bool MoveNext()
        {
            return this._managementObjectEnumerator.MoveNext();
        }

        public virtual void Reset()
        {
            this._managementObjectEnumerator.Reset();
        }
    }
    
    public class DiskDefrag
    {
        private ManagementBaseObject _managementBaseObject;
        private ManagementObject _privateLateBoundObject;
        static ManagementScope _managementScope;
        private static string CreatedWmiNamespace = @"ROOT\CIMV2";
        private static string CreatedClassName = "Win32_DefragAnalysis";

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName
        {
            get
            {
                string strRet = CreatedClassName;
                // Until a base object is assigned, the constant is returned, so the check in the
                // constructor compares against Win32_DefragAnalysis.
                if (null != _managementBaseObject && null != _managementBaseObject.ClassPath)
                {
                    // __CLASS is the WMI system property holding the object's class name; a null
                    // or empty value falls back to the constant.
                    strRet = (string)_managementBaseObject["__CLASS"];
                    if (null == strRet || string.Empty == strRet) strRet = CreatedClassName;
                }
                return strRet;
            }
        }

        public object FragmentedFolders { get { return _privateLateBoundObject["FragmentedFolders"]; } }
        public object FilePercentFragmentation { get { return _privateLateBoundObject["FilePercentFragmentation"]; } }

        public DiskDefrag()
        {
            _managementScope = new ManagementScope();
            _managementScope.Path.NamespacePath = CreatedWmiNamespace;
            ManagementPath pathObj = new ManagementPath();
            pathObj.ClassName = CreatedClassName;
            pathObj.NamespacePath = CreatedWmiNamespace;
            ManagementClass clsObj = new ManagementClass(_managementScope, pathObj, null);

            // The instance passed to the check is discarded, and a fresh CreateInstance result is
            // the one stored.
            if (CheckIfProperClass(clsObj.CreateInstance()))
            {
                _privateLateBoundObject = clsObj.CreateInstance();
                _managementBaseObject = _privateLateBoundObject;
            }
            else
            {
                throw new ArgumentException("Der Klassenname stimmt nicht überein.");
            }
        }

        private bool CheckIfProperClass(ManagementBaseObject theObj)
        {
            // The class name is compared without regard to case.
            if (null != theObj && string.Equals((string)theObj["__CLASS"], ManagementClassName, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            else
            {
                // __DERIVATION lists the superclasses, so an instance of a subclass of the
                // expected class also passes.
                Array ar = theObj["__DERIVATION"] as Array;
                if (null != ar)
                {
                    for (int i = 0; i < ar.Length; i++)
                    {
                        if (string.Equals((string)ar.GetValue(i), ManagementClassName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            // Returning false here makes the constructor throw ArgumentException.
            return false;
        }
    }
}
