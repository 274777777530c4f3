/*
 * Maps types to factory functions that supply instances, for example during deserialization. On
 * construction it scans the assemblies already loaded into the application domain that pass a
 * predicate, and it registers two kinds of factory. A public static CreateForDeserialization
 * method is stored under its return type, and a public static property named Instance is stored
 * under the property's type. DefaultObjectFunc is given to the base dictionary as its default and
 * calls a public parameterless constructor. A process-wide registry is created on first access or
 * replaced through SetRegistryInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Loading
{
    public class TypeRegistry : DefaultableDictionary<Type, Func<Type, object>>
    {
        private const string ERROR_DEFAULT_CTOR = "Only objects with default constructors can be deserialized. ({0})";
        private const string ERROR_CANNOT_INSTANTIATE = "Interfaces, Abstract classes, and unsupported ValueTypes cannot be deserialized. ({0})";

        private static readonly object sSyncRoot = new object();
        private static TypeRegistry sInstance;

        private readonly Func<Assembly, bool> mIncludeAssemblyPredicate;

        public static TypeRegistry Instance
        {
            get
            {
                if (sInstance != null)
                {
                    return sInstance;
                }
                //Note: "default" should rather be "no custom (or none at all)" registry instead of Dalvevio.
                SetRegistryInstance(a => a.FullName.Contains("Dalvevio."));
                return sInstance;
            }
        }

        /// <summary>
        /// Replaces the shared registry with a new one that rescans the assemblies loaded now; a
        /// registry obtained earlier keeps its own entries.
        /// </summary>
        public static void SetRegistryInstance(Func<Assembly, bool> includeAssemblyPredicate)
        {
            lock (sSyncRoot)
            {
                sInstance = new TypeRegistry(includeAssemblyPredicate);
            }
        }

        internal TypeRegistry(Func<Assembly, bool> includeAssemblyPredicate)
            : base(DefaultObjectFunc)
        {
            mIncludeAssemblyPredicate = includeAssemblyPredicate;
            // Assemblies loaded after this point are never scanned by this instance.
            RegisterDefaultFactoryMethods(AppDomain.CurrentDomain.GetAssemblies());
        }

        private static object DefaultObjectFunc(Type objectType)
        {
            // These types are rejected up front, so the caller gets the cannot-instantiate message
            // instead of a failed constructor lookup.
            if (objectType.IsInterface || objectType.IsAbstract || objectType.IsValueType)
            {
                throw new ArgumentException(string.Format(ERROR_CANNOT_INSTANTIATE, objectType.FullName));
            }
            // Only a public instance constructor without parameters qualifies; a type that has
            // only parameterized or non-public constructors gets the default-constructor error.
            var ctor = objectType.GetConstructor(Type.EmptyTypes);
            if (ctor == null)
            {
                throw new ArgumentException(string.Format(ERROR_DEFAULT_CTOR, objectType.FullName));
            }
            try
            {
                return ctor.Invoke(null);
            }
            catch (TargetInvocationException exception)
            {
                // Unwraps the reflection wrapper so that callers see the exception the constructor
                // itself threw.
                throw exception.InnerException;
            }
        }


        public object GetOrCreateInstance(Type type)
        {
            // Passes the requested type to whichever factory the indexer returns for it.
            return this[type].Invoke(type);
        }

        private void RegisterDefaultFactoryMethods(IEnumerable<Assembly> assemblies)
        {
            RegisterDefaultFactoryMethods(assemblies, mIncludeAssemblyPredicate);
        }

        private void RegisterDefaultFactoryMethods(IEnumerable<Assembly> assemblies, Func<Assembly, bool> includeAssemblyPredicate)
        {
            //Note: I had to materialize the query here to avoid weird timing issues.
            var dalvevioAssemblies = assemblies.Where(includeAssemblyPredicate).ToList();

            foreach (Assembly assembly in dalvevioAssemblies)
            {
                try
                {
                    // GetTypes can throw, for instance a ReflectionTypeLoadException when some
                    // types fail to load. Any exception here is rethrown as a TypeLoadException
                    // that names the assembly, so one failing included assembly stops
                    // construction.
                    var typesOfAssembly = assembly.GetTypes().ToArray();

                    RegisterTypesWithPrivateConstructor(typesOfAssembly);
                    // Runs after the CreateForDeserialization pass, so when a type has both, the
                    // Instance factory is the later assignment to that key.
                    RegisterStaticInstanceTypes(typesOfAssembly);
                }
                catch (Exception exception)
                {
                    string message = string.Format("Error while registering types from assembly {0}\nInner exception: {1}", assembly.FullName, exception);
                    throw new TypeLoadException(message, exception);
                }
            }
        }

        private void RegisterTypesWithPrivateConstructor(IEnumerable<Type> allTypes)
        {
            IEnumerable<MethodInfo> allFuncs =
                allTypes.Select(t => t.GetMethod("CreateForDeserialization", BindingFlags.Static | BindingFlags.Public))
                .Where(c => null != c);

            allFuncs.Apply(c =>
            {
                // The factory ignores the requested type and calls the static method with no
                // arguments each time it is used, so the method must take no parameters.
                this[c.ReturnType] = _ => c.Invoke(null, null);
            });
        }

        private void RegisterStaticInstanceTypes(IEnumerable<Type> allTypes)
        {
            IEnumerable<PropertyInfo> allProperties = allTypes.SelectMany(t => t.GetProperties(BindingFlags.Static | BindingFlags.Public));
            IEnumerable<PropertyInfo> allInstances = allProperties.Where(p => p.Name == "Instance");

            allInstances.Apply(p =>
            {
                // Each call reads the property anew through its getter instead of keeping the
                // value captured at registration.
                this[p.PropertyType] = _ => p.GetGetMethod().Invoke(null, null);
            });
        }
    }
}
