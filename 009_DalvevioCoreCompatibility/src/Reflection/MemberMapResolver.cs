/*
 * For every type marked [Serializable] in the given assemblies, builds a map from serialized name
 * to the field or property that carries SerializableMemberAttribute. Types with no such members
 * are dropped. The static helpers read and write a member whether it is a field or a property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Functional;
using System.Linq;

namespace Dalvevio.Core.Compatibility.Reflection {

	public class MemberMapResolver  {
		public Dictionary<Type, Dictionary<string, MemberInfo>> MemberMaps {
			get;
			private set;
		}

		public MemberMapResolver(IEnumerable<Assembly> assemblies) {			
			var serializableTypes = 
				assemblies.SelectMany(a => a.GetTypes())
					      .Where(t => t.IsDefined(typeof(SerializableAttribute), false));
			
			MemberMaps =
				serializableTypes.ToDictionary(t => t, GetSerializableMembers, new AotCompatibleComparer<Type>());
			
			// Types with an empty member map are removed; the keys are copied into an array first
			// so the dictionary is not changed while it is being enumerated.
			MemberMaps.Where(kvp => kvp.Value.IsEmpty()).SelectKeys().ToArray().Apply(t => MemberMaps.Remove(t));
		}

		private static Dictionary<string, MemberInfo> GetSerializableMembers(Type type) {
			const BindingFlags universalFlags = 
				BindingFlags.Instance | 
				BindingFlags.Public | 
				BindingFlags.NonPublic;
			
			var memberInfos = type.GetMembers(universalFlags);
			// Attributes inherited from overridden members are included here.
			var serializableMemberInfos = memberInfos.Where(m => Attribute.IsDefined(m, typeof(SerializableMemberAttribute), true));	
			// The key is the name given by the attribute; two members mapped to the same name make
			// ToDictionary throw an ArgumentException.
			return serializableMemberInfos.ToDictionary(m => GetSerializableMemberAttribute(m).GetName(m), m => m, new AotCompatibleComparer<string>());
		}
		
		private static SerializableMemberAttribute GetSerializableMemberAttribute(MemberInfo memberInfo) {
			return
				memberInfo.GetCustomAttributes(typeof(SerializableMemberAttribute), true)
					.OfType<SerializableMemberAttribute>()
					.FirstOrDefaultAotCompatible();
		}
		
		/// <summary>
		/// Properties are tried before fields; any other kind of member, such as a method, throws
		/// an ArgumentException.
		/// </summary>
		public static object GetValue(object target, MemberInfo memberInfo) {
			var propertyInfo = memberInfo as PropertyInfo;
			if(propertyInfo != null) return propertyInfo.GetValueAotCompatible(target, null);
			var fieldInfo = memberInfo as FieldInfo;
			if(fieldInfo != null) return fieldInfo.GetValue(target);
			throw CreateInvalidMemberInfoArgumentException(memberInfo);
		}

		public static void SetValue(object target, MemberInfo memberInfo, object value) {
			var propertyInfo = memberInfo as PropertyInfo;
			if(propertyInfo != null) {
				propertyInfo.SetValue(target, value, null);
				return;
			}
			var fieldInfo = memberInfo as FieldInfo;
			if(fieldInfo != null) {
				fieldInfo.SetValue(target, value);
				return;
			}
			throw CreateInvalidMemberInfoArgumentException(memberInfo);
		}

		private static ArgumentException CreateInvalidMemberInfoArgumentException(MemberInfo memberInfo) {
			return new ArgumentException(string.Format("Member {0} is no field or property!", memberInfo.Name));
		}
	}
}
