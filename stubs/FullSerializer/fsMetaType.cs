// Part of the FullSerializer stand-in: which members of a type are written (public fields, public
// read/write properties, and any member marked fsProperty; never one marked fsIgnore), how types
// are named in "$type" and found again, and how instances are made.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FullSerializer
{
    internal sealed class fsMember
    {
        public string Name;
        public Type Type;
        public Func<object, object> Get;
        public Action<object, object> Set;
    }

    internal static class fsMetaType
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly ConcurrentDictionary<Type, fsMember[]> sMembers = new ConcurrentDictionary<Type, fsMember[]>();
        private static readonly ConcurrentDictionary<string, Type> sTypes = new ConcurrentDictionary<string, Type>();

        public static fsMember[] GetMembers(Type type)
        {
            return sMembers.GetOrAdd(type, CollectMembers);
        }

        private static fsMember[] CollectMembers(Type type)
        {
            var result = new List<fsMember>();
            var names = new HashSet<string>(StringComparer.Ordinal);
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                foreach (PropertyInfo property in current.GetProperties(DeclaredInstance))
                {
                    if (property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(fsIgnoreAttribute), true)) continue;
                    var attribute = property.GetCustomAttribute<fsPropertyAttribute>(true);
                    bool isPublic = property.GetMethod != null && property.GetMethod.IsPublic && property.SetMethod != null && property.SetMethod.IsPublic;
                    if (attribute == null && !isPublic) continue;
                    if (property.GetMethod == null || property.SetMethod == null) continue;
                    string name = attribute != null && !string.IsNullOrEmpty(attribute.Name) ? attribute.Name : property.Name;
                    if (names.Add(name))
                        result.Add(new fsMember { Name = name, Type = property.PropertyType, Get = property.GetValue, Set = property.SetValue });
                }
                foreach (FieldInfo field in current.GetFields(DeclaredInstance))
                {
                    if (field.IsDefined(typeof(fsIgnoreAttribute), true) || field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (field.IsDefined(typeof(CompilerGeneratedAttribute), false) || field.Name.Contains("<")) continue;
                    var attribute = field.GetCustomAttribute<fsPropertyAttribute>(true);
                    // This stub skips private fields that carry only Unity's SerializeField.
                    // FullSerializer's default config also writes those fields, along with ones
                    // marked fsProperty.
                    if (attribute == null && !field.IsPublic) continue;
                    string name = attribute != null && !string.IsNullOrEmpty(attribute.Name) ? attribute.Name : field.Name;
                    if (names.Add(name))
                        result.Add(new fsMember { Name = name, Type = field.FieldType, Get = field.GetValue, Set = field.SetValue });
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// The type or a base or interface carries fsIgnoreIEnumberable.
        /// </summary>
        public static bool IgnoresEnumerable(Type type)
        {
            if (type.IsDefined(typeof(fsIgnoreIEnumberableAttribute), true)) return true;
            return type.GetInterfaces().Any(i => i.IsDefined(typeof(fsIgnoreIEnumberableAttribute), false));
        }

        public static Type ConverterType(Type type)
        {
            var attribute = type.GetCustomAttribute<fsObjectAttribute>(true);
            return attribute != null ? attribute.Converter : null;
        }

        public static object CreateInstance(Type type)
        {
            if (type.IsInterface || type.IsAbstract)
                throw new InvalidOperationException(string.Format("Cannot create an instance of {0}: the data names no concrete type", type.FullName));
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            // No parameterless constructor: the object is made without running one, as the data
            // fills its members afterwards.
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// The name written in "$type": the full name, with the assembly named for generic types'
        /// arguments so they can be found again.
        /// </summary>
        public static string NameOf(Type type)
        {
            if (!type.IsGenericType || type.IsGenericTypeDefinition) return type.FullName;
            Type definition = type.GetGenericTypeDefinition();
            return definition.FullName + "[" + string.Join(",", type.GetGenericArguments().Select(a => "[" + NameOf(a) + ", " + a.Assembly.GetName().Name + "]")) + "]";
        }

        public static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            return sTypes.GetOrAdd(name, n =>
            {
                Type type = null;
                try { type = Type.GetType(n, false); } catch (Exception) { }
                if (type != null) return type;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { type = assembly.GetType(n, false); } catch (Exception) { }
                    if (type != null) return type;
                }
                return null;
            });
        }

        public static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return type.GetGenericArguments()[0];
            Type enumerable = type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
        }

        public static Type[] DictionaryTypes(Type type)
        {
            Type generic = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            if (generic != null) return generic.GetGenericArguments();
            if (typeof(IDictionary).IsAssignableFrom(type)) return new[] { typeof(object), typeof(object) };
            return null;
        }

        public static bool IsListInterface(Type type)
        {
            if (!type.IsInterface) return false;
            if (type == typeof(IEnumerable) || type == typeof(ICollection) || type == typeof(IList)) return true;
            if (!type.IsGenericType) return false;
            Type definition = type.GetGenericTypeDefinition();
            return definition == typeof(IList<>) || definition == typeof(ICollection<>) || definition == typeof(IEnumerable<>)
                   || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>);
        }
    }
}
