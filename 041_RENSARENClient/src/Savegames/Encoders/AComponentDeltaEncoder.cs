/*
 * Provides the shared base for typed component delta encoders: subclasses implement Save, Load and
 * IsSupportedMember, and can use the protected reflection helpers to decide whether a member or
 * type can be encoded. The helpers return DeltaEncoderSupportedMemberResult values, either the
 * shared Success or a result carrying a readable failure message. CheckAllowedMembers uses the
 * nested AllowedMember to accept members by name and exact type. CheckHandledMembers compares a
 * type's public members against an expected name list, so any added or removed member fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Savegames.Encoders
{
	public abstract class AComponentDeltaEncoder<T> : IComponentDeltaEncoder<T>, IComponentDeltaEncoder where T : class, IComponent
	{
		public abstract SavedObject Save(Entity entity, ISavegameValueFactory valueFactory,
			ISavegameSaveUtilities utilities, T instance, T template);

		public abstract void Load(MetaSystemsContext metaSystemsContext, Entity entity,
			ISavegameLoadUtilities utilities, T instance, LoadedObject loadedObject);

		public abstract DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage,
			MemberInfo memberInfo, Type memberType);

		/// <summary>
		/// Compares only name and declaring type, so the same member obtained through different
		/// reflected types still counts as equal.
		/// </summary>
		protected bool IsSameMemberInfo(System.Reflection.MemberInfo a, System.Reflection.MemberInfo b)
		{
			return a.Name == b.Name && a.DeclaringType == b.DeclaringType;
		}

		/// <summary>
		/// Returns true when memberInfo is one of the listed members found on TType; a member with
		/// the right name but a different field or property type is rejected by Matches. An empty
		/// list yields false.
		/// </summary>
		protected bool CheckAllowedMembers<TType>(System.Reflection.MemberInfo memberInfo,
			params AllowedMember[] allowedMembers)
		{
			foreach (AllowedMember allowedMember in allowedMembers)
			{
				if (typeof(TType).GetMember(allowedMember.Name,
					    BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public).Any(m =>
						allowedMember.Matches(m) && IsSameMemberInfo(m, memberInfo)))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Requires exact equality, so a derived type or an implementation of expectedType fails.
		/// </summary>
		protected internal DeltaEncoderSupportedMemberResult CheckMemberType(Type type, Type expectedType)
		{
			if (type == expectedType)
				return DeltaEncoderSupportedMemberResult.Success;
			else
				return new DeltaEncoderSupportedMemberResult(string.Format("Expected '{0}' but got '{1}'",
					expectedType.Name, type.Name));
		}

		protected internal DeltaEncoderSupportedMemberResult CheckHandledMembers(Type type,
			params string[] expectedMembers)
		{
			return CheckHandledMembers(type, false, expectedMembers);
		}

		/// <summary>
		/// Takes public fields plus readable properties (writable ones, and read-only ones too when
		/// includeReadOnly is set), then forms the symmetric difference with expectedMembers.
		/// Example: members {A, B} and expected {A, C} give {B, C}, so the message lists an extra
		/// name and a missing one.
		/// </summary>
		protected internal DeltaEncoderSupportedMemberResult CheckHandledMembers(Type type, bool includeReadOnly, params string[] expectedMembers)
		{
			FieldInfo[] fieldInfos = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Static |
			                                               BindingFlags.Public);
			IEnumerable<string> fieldNames = fieldInfos.Where(f => !IsBackingField(f, properties)).Select(f => f.Name);
			IEnumerable<string> propertyNames = properties.Where(p => p.CanRead && (p.CanWrite || includeReadOnly)).Select(p => p.Name);
			List<string> availableMembers = fieldNames.Union(propertyNames).ToList();
			List<string> difference =
				availableMembers.Except(expectedMembers).Union(expectedMembers.Except(availableMembers)).ToList();
			if (difference.Count == 0)
				return DeltaEncoderSupportedMemberResult.Success;
			else
				return new DeltaEncoderSupportedMemberResult(string.Format(
					"Members of type {0}: unexpected fields: {1}", type.Name,
					string.Join(", ", difference.ToArray())));
		}

		/// <summary>
		/// Matches the auto-property backing field naming pattern, e.g.
		/// &lt;Health&gt;k__BackingField for property Health, so such a field isn't counted next to
		/// its property.
		/// </summary>
		private bool IsBackingField(FieldInfo field, PropertyInfo[] properties)
		{
			foreach (PropertyInfo propertyInfo in properties)
			{
				if (field.Name == string.Format("<{0}>k__BackingField", propertyInfo.Name))
					return true;
			}

			return false;
		}

		protected DeltaEncoderSupportedMemberResult CreateNotSupportedMemberResult(System.Reflection.MemberInfo memberInfo, Type memberType)
		{
			return new DeltaEncoderSupportedMemberResult(string.Format("Unsupported type {0}",
				memberType.GenericName()));
		}

		protected class AllowedMember
		{
			public readonly string Name;
			public readonly Type Type;

			public AllowedMember(string name, Type type)
			{
				Name = name;
				Type = type;
			}

			/// <summary>
			/// Fields and properties must match Type exactly; any other member kind, such as a
			/// method, matches on name alone.
			/// </summary>
			public bool Matches(System.Reflection.MemberInfo memberInfo)
			{
				if (memberInfo.Name != Name)
					return false;

				FieldInfo fi = memberInfo as FieldInfo;
				if (fi != null && fi.FieldType != Type)
					return false;

				PropertyInfo pi = memberInfo as PropertyInfo;
				if (pi != null && pi.PropertyType != Type)
					return false;

				return true;
			}
		}
	}
}
