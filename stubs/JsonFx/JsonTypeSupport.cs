// Part of the JsonFx.Json stand-in: which members of a plain class are written and read, how a
// type is named in a type hint and found again from that name, and which types are collections.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace JsonFx.Json
{
    internal sealed class JsonMemberInfo
    {
        public string Name;
        public Type Type;
        public Func<object, object> Get;
        public Action<object, object> Set;
    }

    internal static class JsonTypeSupport
    {
        private static readonly ConcurrentDictionary<string, Type> sResolved = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Public instance fields (not readonly) and public properties with a public getter and
        /// a setter of any access, less those marked JsonIgnore (and XmlIgnore when asked).
        /// </summary>
        public static IList<JsonMemberInfo> GetMembers(Type type, bool useXmlAttributes)
        {
            var result = new List<JsonMemberInfo>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.GetIndexParameters().Length > 0 || property.GetMethod == null || !property.GetMethod.IsPublic
                    || property.SetMethod == null)
                    continue;
                if (IsIgnored(property, useXmlAttributes)) continue;
                result.Add(new JsonMemberInfo { Name = NameOf(property, useXmlAttributes), Type = property.PropertyType, Get = property.GetValue, Set = property.SetValue });
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.IsInitOnly || IsIgnored(field, useXmlAttributes)) continue;
                result.Add(new JsonMemberInfo { Name = NameOf(field, useXmlAttributes), Type = field.FieldType, Get = field.GetValue, Set = field.SetValue });
            }
            return result;
        }

        private static bool IsIgnored(MemberInfo member, bool useXmlAttributes)
        {
            if (member.IsDefined(typeof(JsonIgnoreAttribute), true)) return true;
            return useXmlAttributes && member.IsDefined(typeof(XmlIgnoreAttribute), true);
        }

        private static string NameOf(MemberInfo member, bool useXmlAttributes)
        {
            var jsonName = member.GetCustomAttribute<JsonNameAttribute>(true);
            if (jsonName != null && !string.IsNullOrEmpty(jsonName.Name)) return jsonName.Name;
            if (useXmlAttributes)
            {
                var element = member.GetCustomAttribute<XmlElementAttribute>(true);
                if (element != null && !string.IsNullOrEmpty(element.ElementName)) return element.ElementName;
                var attribute = member.GetCustomAttribute<XmlAttributeAttribute>(true);
                if (attribute != null && !string.IsNullOrEmpty(attribute.AttributeName)) return attribute.AttributeName;
            }
            return member.Name;
        }

        /// <summary>
        /// The type or one of its bases or interfaces carries JsonIgnoreIEnumerable.
        /// </summary>
        public static bool IgnoresEnumerable(Type type)
        {
            if (type.IsDefined(typeof(JsonIgnoreIEnumerableAttribute), true)) return true;
            return type.GetInterfaces().Any(i => i.IsDefined(typeof(JsonIgnoreIEnumerableAttribute), false));
        }

        public static string TypeHint(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Finds a type from a hint: an assembly-qualified name first, else the full name in any
        /// loaded assembly (data written by another build names other assemblies).
        /// </summary>
        public static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            return sResolved.GetOrAdd(name, n =>
            {
                Type type = null;
                try { type = Type.GetType(n, false); } catch (Exception) { }
                if (type != null) return type;
                string fullName = StripAssembly(n);
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try { type = assembly.GetType(fullName, false); } catch (Exception) { }
                    if (type != null) return type;
                }
                return null;
            });
        }

        private static string StripAssembly(string name)
        {
            int depth = 0;
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0) return name.Substring(0, i).Trim();
            }
            return name.Trim();
        }

        /// <summary>
        /// The element type of a collection type (T of IEnumerable&lt;T&gt;), or object.
        /// </summary>
        public static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return type.GetGenericArguments()[0];
            Type enumerable = type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
        }

        /// <summary>
        /// Key and value types of a dictionary type, or null when it is none.
        /// </summary>
        public static Type[] DictionaryTypes(Type type)
        {
            Type generic = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
            if (generic != null) return generic.GetGenericArguments();
            if (typeof(IDictionary).IsAssignableFrom(type)) return new[] { typeof(object), typeof(object) };
            return null;
        }

        /// <summary>
        /// An interface that an array of the element type implements (IList&lt;T&gt;, IEnumerable&lt;T&gt;...).
        /// </summary>
        public static bool IsListInterface(Type type)
        {
            if (!type.IsInterface) return false;
            if (type == typeof(IEnumerable) || type == typeof(ICollection) || type == typeof(IList)) return true;
            if (!type.IsGenericType) return false;
            Type definition = type.GetGenericTypeDefinition();
            return definition == typeof(IList<>) || definition == typeof(ICollection<>) || definition == typeof(IEnumerable<>)
                   || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>);
        }

        /// <summary>
        /// A static implicit conversion from another type into this one, e.g. a wrapper struct
        /// built from its value; null when there is none.
        /// </summary>
        public static MethodInfo ImplicitFrom(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters().Length == 1
                                     && m.GetParameters()[0].ParameterType != type);
        }

        /// <summary>
        /// A static implicit conversion from this type into a primitive or string, used to write
        /// such wrappers (and dictionary keys) as their value; null when there is none.
        /// </summary>
        public static MethodInfo ImplicitTo(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == type
                                     && (m.ReturnType.IsPrimitive || m.ReturnType == typeof(string) || m.ReturnType == typeof(decimal)));
        }
    }
}
