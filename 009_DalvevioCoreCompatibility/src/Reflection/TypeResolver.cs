/*
 * Finds types across a set of assemblies, by default only the loaded assemblies whose full name
 * contains "Dalvevio.".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Reflection {

	public class TypeResolver {
		private readonly IEnumerable<Assembly> mAssemblies;

		public TypeResolver() : this(AppDomain.CurrentDomain.GetAssemblies(), true) {
		}

		public TypeResolver(IEnumerable<Assembly> assemblies, bool excludeNonDalvevioAssemblies) {
			mAssemblies = excludeNonDalvevioAssemblies ? assemblies.Where(a => a.FullName.Contains("Dalvevio.")) : assemblies;
		}
		
		public IEnumerable<Type> GetAllConcreteImplementations(Type baseType) {
			// Interfaces and abstract types are skipped; baseType itself is returned if it is
			// concrete.
			return mAssemblies.SelectMany(a => a.GetTypes()).Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
		}
		
		public Type ResolveTypeName(string typeName, Type requiredBaseType) {
			// Matches the simple name only, so this returns null when nothing matches and throws
			// InvalidOperationException when two namespaces hold a matching type.
			return mAssemblies.SelectMany(a => a.GetTypes()).SingleOrDefault(t => requiredBaseType.IsAssignableFrom(t) && t.Name == typeName);
		}
	}
}
