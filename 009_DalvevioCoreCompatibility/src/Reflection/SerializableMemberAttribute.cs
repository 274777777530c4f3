using System;
using System.Reflection;

namespace Dalvevio.Core.Compatibility.Reflection {
	/// <summary>
	/// Marks a field or property that MemberMapResolver puts in its type's member map, under Name;
	/// an empty or null Name falls back to the member name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class SerializableMemberAttribute : Attribute {
		public SerializableMemberAttribute() {
		}

		public SerializableMemberAttribute(string name) {
			Name = name;
		}

		public string Name { get; set; }

		public string GetName(MemberInfo memberInfo) {
			return string.IsNullOrEmpty(Name) ? memberInfo.Name : Name;
		}
	}
}
