using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Evrefen.Serialization.Util
{
    /// <summary>
    /// Object types Invokers
    /// </summary>
    internal static class Invoker
    {
        /// <summary>
        /// A cache for constructors.
        /// </summary>
        private static readonly Dictionary<Type, ConstructorInfo> _constructorCache = new Dictionary<Type, ConstructorInfo>();

        /// <summary>
        /// The constructor cache lock.
        /// </summary>
        private static readonly object _constructorCacheLock = new object();

        /// <summary>
        /// A cache for methads
        /// </summary>
        private static readonly List<MethodAttributeClass> _methodsCache = new List<MethodAttributeClass>();

        private class MethodAttributeClass
        {
            internal Type ClassType { get; set; }

            internal Type SearchedMethod { get; set; }

            internal List<MethodInfo> Methods { get; set; }
        }

        /// <summary>
        /// The methods cache lock.
        /// </summary>
        private static readonly object _methodsCacheLock = new object();

        /// <summary>
        /// Invokes the constructor.
        /// </summary>
        /// <param name="classType">Type of the class.</param>
        /// <param name="constructorParameters">The constructor parameters.</param>
        /// <returns>An object with the instance of the class.</returns>
        internal static object InvokeConstructor(Type classType, params object[] constructorParameters)
        {
            object result;

            string parameterNames = null;
            // A null argument adds a null entry to the type array; GetConstructor then throws
            // ArgumentNullException instead of finding a match.
            Type[] controllerParameters = new Type[constructorParameters.Length];
            for (int i = 0; i < constructorParameters.Length; i++)
            {
                controllerParameters[i] = constructorParameters[i] != null ? constructorParameters[i].GetType() : null;
                parameterNames = ExtensionMethods.FormatPlaceHolders("{0}, {1}", parameterNames, controllerParameters[i]);
            }

            // The lock covers both the cache lookup and the constructor call, so creation through
            // this method happens one at a time.
            lock (_constructorCacheLock)
            {
                ConstructorInfo constructorInfo;
                // The cache key is the class type only. The cached constructor is reused only when
                // its parameter types equal the argument types; otherwise it is looked up again.
                if (!(_constructorCache.TryGetValue(classType, out constructorInfo) && constructorInfo != null
                    && constructorInfo.GetParameters().Select(p => p.ParameterType).SequenceEqual(controllerParameters)))
                {
                    constructorInfo = classType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, controllerParameters, null);
                    // The constructor found last is kept for the next call; a missing one is kept as
                    // null, which the test above never reuses, so it is looked up again.
                    _constructorCache[classType] = constructorInfo;
                }

                if (constructorInfo == null)
                {
                    throw new MissingMethodException(
                        ExtensionMethods.FormatPlaceHolders("The class {0} does not contains a constructor with parameter {1}.", classType, parameterNames));
                }

                // An empty argument array is passed as null, which Invoke accepts for a
                // constructor with no parameters.
                result = constructorInfo.Invoke(constructorParameters.Length == 0 ? null : constructorParameters);
            }

            return result;
        }

        /// <summary>
        /// Verifies if method the object has a method 
        /// with an specified and invokes it.
        /// </summary>
        /// <typeparam name="T">                            The type of the object to be searched.</typeparam>
        /// <param name="targetObject">The object whose methods are invoked.</param>
        /// <param name="searchedMethodAttribute">The method attribute being searched.</param>
        internal static void InvokeMethod<T>(T targetObject, Type searchedMethodAttribute)
        {
            // A null target is ignored without error.
            if (targetObject == null)
            {
                return;
            }

            IEnumerable<MethodInfo> method = AnalyseMethodAttribute(targetObject.GetType(), searchedMethodAttribute);
            if (method != null)
            {
                foreach (MethodInfo mi in method)
                {
                    // The marked methods are called without arguments, so a marked method that
                    // takes parameters makes Invoke throw.
                    mi.Invoke(targetObject, null);
                }
            }
        }

        /// <summary>
        /// Analyzes if an specific type contains an specified method attribute.
        /// </summary>
        /// <param name="classType">              The object type.</param>
        /// <param name="searchedMethodAttribute">                 The method attribute being searched.</param>
        /// <returns>If the object contains the method attribute the respective MethodInfo; otherwise,  null.</returns>
        private static IEnumerable<MethodInfo> AnalyseMethodAttribute(Type classType, Type searchedMethodAttribute)
        {
            List<MethodInfo> methodInfos = null;

            lock (_methodsCacheLock)
            {
                // The cache is a list keyed by the pair of class type and attribute type, so each
                // lookup is a linear search.
                MethodAttributeClass methodCache = _methodsCache.Find(MAC => MAC.ClassType == classType && MAC.SearchedMethod == searchedMethodAttribute);
                if (methodCache != null)
                {
                    methodInfos = methodCache.Methods;
                    // A copy of the list is returned so callers cannot change the cached list.
                    return methodInfos != null ? methodInfos.ToArray() : null;
                }    
                
                // Only instance methods are searched. Private methods declared on base classes are
                // not returned by GetMethods.
                foreach (MethodInfo methodInfo in classType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    // Inherited attributes are not taken into account, and only a method with
                    // exactly one such attribute is picked.
                    object[] attributes = methodInfo.GetCustomAttributes(searchedMethodAttribute, false);
                    if (attributes.Length == 1)
                    {
                        if (methodInfos == null)
                        {
                            methodInfos = new List<MethodInfo>();
                        }

                        methodInfos.Add(methodInfo);
                    }
                }

                // A type with no marked methods is cached with a null list, so it is not searched
                // again.
                _methodsCache.Add(new MethodAttributeClass()
                {
                    ClassType = classType,
                    SearchedMethod = searchedMethodAttribute,
                    Methods = methodInfos
                });
            }

            return methodInfos != null ? methodInfos.ToArray() : null;
        }
    }
}
