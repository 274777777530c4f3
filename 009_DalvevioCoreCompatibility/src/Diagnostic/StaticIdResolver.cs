/*
 * Maps values of T back to the names of public static fields of type T, declared on a given type
 * and on its directly nested public types. AllConstantFields gathers these fields through
 * reflection on each use. ResolveId returns the first field whose value equals the id, or null if
 * none does. ResolveAll builds a value-to-name dictionary. CheckConstantIntegrity throws
 * CorruptDataException when two fields share a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Diagnostic {
	public class StaticIdResolver<T> where T : IEquatable<T> {
		private readonly Type mIdType;

		public StaticIdResolver(Type idType) {
			mIdType = idType;
		}

		public string ResolveId(T id) {
			FieldInfo field = AllConstantFields.FirstOrDefaultAotCompatible(f => f.GetValue(null).Equals(id));
			if (field != null)
				return FieldToName(field);
			return null;
		}

		private IEnumerable<FieldInfo> AllConstantFields {
			get {
				return
					mIdType.GetNestedTypes().SelectMany(ExtractFieldInfos).Union(ExtractFieldInfos(mIdType),
					                                                             new AotCompatibleComparer<FieldInfo>());
			}
		}

		private static IEnumerable<FieldInfo> ExtractFieldInfos(Type type) {
			return type.GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => f.FieldType == typeof (T));
		}

		private string FieldToName(FieldInfo resolvedProperty) {
			if (resolvedProperty.DeclaringType != mIdType)
				return string.Format("{0}.{1}", resolvedProperty.DeclaringType.Name, resolvedProperty.Name);
			return resolvedProperty.Name;
		}

		public void CheckConstantIntegrity() {
			var fieldDictionary = AllConstantFields.ToDictionary(f => f, f => (T)f.GetValue(null),
			                                                     new AotCompatibleComparer<FieldInfo>());
			fieldDictionary.Values.Apply(v => CheckValue(v, fieldDictionary));
		}

		public IDictionary<T, string> ResolveAll() {
			// ToDictionary throws ArgumentException on duplicate values, so CheckConstantIntegrity
			// gives the clearer error when run first.
			return AllConstantFields.ToDictionary(f => (T)f.GetValue(null), f => FieldToName(f), new AotCompatibleComparer<T>());
		}

		private void CheckValue(T value, Dictionary<FieldInfo, T> fields) {
			List<FieldInfo> fieldsForValue = fields.Where(f => f.Value.Equals(value)).Select(f => f.Key).ToList();
			if (fieldsForValue.Count() > 1)
				throw new Loading.StaticDataLoader.CorruptDataException(
					string.Format("The value {0} is used by the following fields: {1}", value,
					              string.Join(", ", fieldsForValue.Select(FieldToName).ToArray())));
		}
	}
}
