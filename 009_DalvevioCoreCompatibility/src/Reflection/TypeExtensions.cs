using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Reflection
{
    public static class TypeExtensions
    {
        public static bool HasAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return Attribute.IsDefined(type, typeof(TAttribute));
        }

        public static bool HasPublicMethods(this Type type, IEnumerable<string> allowedMethodNames = null)
        {
            // A null list allows no names, so any qualifying method returns true.
            allowedMethodNames = allowedMethodNames ?? new string[0];
            // Skips special-name members such as property and event accessors and operators, and
            // counts only methods declared on this type, so members inherited from base types
            // (including object) never count.
            return type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public)
                .Where(m => !m.IsSpecialName)
                .Where(m => !allowedMethodNames.ContainsAotCompatible(m.Name))
                .Where(m => m.DeclaringType == type)
                .Any();
        }

        /// <summary>
        /// Enables to check whether the given <see cref="Type"/> or any of its base types are marked with the
        /// given custom attribute. This is a helper extension method for the native 
        /// <see cref="MemberInfo.IsDefined(Type, Boolean)"/>.
        /// </summary>
        /// <typeparam name="TAttribute">The Type of the Attribute required for validation.</typeparam>
        /// <param name="type">Type which should be check for the given custom attribute.</param>
        /// <returns>True if the given Type or any of its base types are marked with the custom attribute.</returns>
        public static bool HasOrInheritsAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            // A null type gives false. The type itself is checked too, because the enumeration
            // yields it first.
            return type != null && type.GetDistinctBaseTypesAndInterfaces()
                .Any(t => t.IsDefined(typeof(TAttribute), inherit: true));
        }

        /// <summary>
        /// Gets all base types and interfaces, including implicit interfaces via inheritance, for a <see cref="Type"/>.
        /// </summary>
        /// <param name="type">The type whose base types and interfaces should be retrieved.</param>
        /// <returns>Returns a distinct collection containing all base types and interfaces for the given type.</returns>
        public static IEnumerable<Type> GetDistinctBaseTypesAndInterfaces(this Type type)
        {
            // Duplicates are expected because an interface is reached both directly and through
            // each ancestor that implements it.
            return EnumerateBaseTypesAndInterfacesRecursively(type)
                .Distinct(new AotCompatibleComparer<Type>());
        }

        /// <summary>
        /// Enumerates all base types of the given type as well as all interfaces.
        /// Runs recursively to traverse not only the direct base types but their parents, too.
        /// Results can contain duplicates.
        /// </summary>
        /// <param name="type">Type whose ancestors should be returned.</param>
        /// <returns>Enumerates the given type and all its base types and interfaces.</returns>
        private static IEnumerable<Type> EnumerateBaseTypesAndInterfacesRecursively(Type type)
        {
            yield return type;
            // BaseType is null for object and for interfaces, and filtering it out ends the
            // recursion.
            foreach (var ancestor in type.GetInterfaces().Concat(new[] { type.BaseType }).Where(t => t != null))
            {
                yield return ancestor;
                foreach (var allInterface in EnumerateBaseTypesAndInterfacesRecursively(ancestor))
                {
                    yield return allInterface;
                }
            }
        }

        public static bool IsStatic(this Type type)
        {
            // A C# static class is emitted as both abstract and sealed.
            return type.IsAbstract && type.IsSealed;
        }

        public static string GenericName(this Type self)
        {
            // For example, Dictionary`2 with arguments string and List<int> gives
            // "Dictionary<String,List<Int32>>".
            return
                self.IsGenericType
                    ? string.Format(
                        "{0}<{1}>",
                        self.Name.Split('`')[0],
                        string.Join(
                            ",",
                            self.GetGenericArguments().Select(GenericName).ToArray())
                    )
                    : self.Name;
        }
    }
}
