/*
 * Encodes an AI squad's runtime data component, handling its polymorphic CurrentCommand member by
 * hand and leaving all other members to the default delta encoder. On save, FillWithData writes
 * the command's concrete class name under a type key together with that class's fields. On load,
 * ApplyLoadedMember switches on that name to build the same class again. IsSupportedMember scans
 * every loaded assembly for types assignable to ISquadCommandRuntimeData and reports any beyond
 * the four handled here, so a new command class has to be added to saving, loading and that list
 * together. The scan result is cached per type in a static dictionary.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using WorldEntity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Savegames.Encoders
{
	public class AISquadRuntimeDataComponentEncoder : DefaultComponentDeltaEncoder<AISquadRuntimeDataComponent>
	{
		/// <summary>
		/// Key holding the concrete command class name; Load reads the same key to choose which
		/// class to build.
		/// </summary>
		private const string DATATYPE_FIELD = "__datatype__";
		/// <summary>
		/// Maps a base type to the types found assignable to it; it is static, so it is shared by
		/// all encoder instances, filled on the first check of a type and never cleared.
		/// </summary>
		private static readonly Dictionary<System.Type, List<System.Type>> sSubTypeLookup = new Dictionary<System.Type, List<System.Type>>();

		protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AISquadRuntimeDataComponent instance, AISquadRuntimeDataComponent template, string fieldName, System.Type valueType, object instanceValue)
		{
			if (fieldName == "CurrentCommand")
			{
				// A null command is saved as an explicit null, which Load turns back into null.
				if (instance.CurrentCommand != null)
				{
					SavedObject result = valueFactory.CreateObject();
					this.FillWithData(result, instance.CurrentCommand, valueFactory);

					return result;
				}

				return valueFactory.CreateNull();
			}

			return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
		}

		/// <summary>
		/// The base-named class is tested last, so any of the three other classes that derives from
		/// it is saved under its own name with its extra fields; moving that test earlier would
		/// make such a subclass match it first.
		/// </summary>
		private void FillWithData(SavedObject result, ISquadCommandRuntimeData currentCommand, ISavegameValueFactory valueFactory)
		{
			if (currentCommand is DefendAISquadCommandRuntimeData)
			{
				DefendAISquadCommandRuntimeData defendData = (DefendAISquadCommandRuntimeData)currentCommand;
				// The stored name comes from nameof, the same expression used as the case label in
				// ApplyLoadedMember; renaming a class changes the string, and saves holding the
				// old name reach the default case and throw.
				result.Store(DATATYPE_FIELD, valueFactory.CreateString(nameof(DefendAISquadCommandRuntimeData)));
				// The guard point tag is saved by its Name and restored through
				// Tags.GuardPoint.GetTagFromString.
				result.Store("GuardPointTag", valueFactory.CreateString(defendData.GuardPointTag.Name));
				result.Store("AreaOfInterest", valueFactory.CreateString(defendData.AreaOfInterest));
				result.Store("CommandType", valueFactory.CreateString(defendData.CommandType));
			}
			else if (currentCommand is GuardAISquadCommandRuntimeData)
			{
				GuardAISquadCommandRuntimeData guardData = (GuardAISquadCommandRuntimeData)currentCommand;
				result.Store(DATATYPE_FIELD, valueFactory.CreateString(nameof(GuardAISquadCommandRuntimeData)));
				result.Store("GuardPointTag", valueFactory.CreateString(guardData.GuardPointTag.Name));
				result.Store("AreaOfInterest", valueFactory.CreateString(guardData.AreaOfInterest));
				result.Store("CommandType", valueFactory.CreateString(guardData.CommandType));
			}
			else if (currentCommand is AttackAISquadCommandRuntimeData)
			{
				AttackAISquadCommandRuntimeData attackData = (AttackAISquadCommandRuntimeData)currentCommand;
				result.Store(DATATYPE_FIELD, valueFactory.CreateString(nameof(AttackAISquadCommandRuntimeData)));
				// Attack commands save FlankerRatio as a float in place of a guard point tag.
				result.Store("FlankerRatio", valueFactory.CreateFloat(attackData.FlankerRatio));
				result.Store("AreaOfInterest", valueFactory.CreateString(attackData.AreaOfInterest));
				result.Store("CommandType", valueFactory.CreateString(attackData.CommandType));
			}
			else if (currentCommand is AnAISquadCommandRuntimeData)
			{
				AnAISquadCommandRuntimeData baseData = (AnAISquadCommandRuntimeData)currentCommand;
				result.Store(DATATYPE_FIELD, valueFactory.CreateString(nameof(AnAISquadCommandRuntimeData)));
				result.Store("AreaOfInterest", valueFactory.CreateString(baseData.AreaOfInterest));
				result.Store("CommandType", valueFactory.CreateString(baseData.CommandType));
			}
			else
				throw new NotImplementedException("Unkown type for CurrentCommand " + currentCommand.GetType().Name);
		}

		protected override bool ApplyLoadedMember(AISquadRuntimeDataComponent instance, System.Action<object> setValue, System.Func<object> getValue, string fieldName, System.Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
		{
			if (fieldName == "CurrentCommand")
			{
				// Both the null and the non-null branch return true, so the base class never sees
				// CurrentCommand.
				if (loadedValue.IsNull())
					setValue(null);
				else
				{
					LoadedObject commandLoadedData = loadedValue.ToObject();
					// The type name is read first because it decides which fields exist and which
					// class is built.
					string commandType = commandLoadedData.GetString(DATATYPE_FIELD);

					switch (commandType)
					{
					case nameof(AnAISquadCommandRuntimeData):
						AnAISquadCommandRuntimeData anAISquad = new AnAISquadCommandRuntimeData()
						{
							AreaOfInterest = commandLoadedData.GetString("AreaOfInterest"),
							CommandType = commandLoadedData.GetString("CommandType"),
						};

						setValue(anAISquad);
						break;

					case nameof(AttackAISquadCommandRuntimeData):
						AttackAISquadCommandRuntimeData attackAISquad = new AttackAISquadCommandRuntimeData()
						{
							AreaOfInterest = commandLoadedData.GetString("AreaOfInterest"),
							CommandType = commandLoadedData.GetString("CommandType"),
							FlankerRatio = commandLoadedData.GetFloat("FlankerRatio")
						};

						setValue(attackAISquad);
						break;

					case nameof(GuardAISquadCommandRuntimeData):
						GuardAISquadCommandRuntimeData guardAISquad = new GuardAISquadCommandRuntimeData()
						{
							AreaOfInterest = commandLoadedData.GetString("AreaOfInterest"),
							CommandType = commandLoadedData.GetString("CommandType"),
							GuardPointTag = Tags.GuardPoint.GetTagFromString(commandLoadedData.GetString("GuardPointTag")),
						};

						setValue(guardAISquad);
						break;

					case nameof(DefendAISquadCommandRuntimeData):
						DefendAISquadCommandRuntimeData defendAISquad = new DefendAISquadCommandRuntimeData()
						{
							AreaOfInterest = commandLoadedData.GetString("AreaOfInterest"),
							CommandType = commandLoadedData.GetString("CommandType"),
							GuardPointTag = Tags.GuardPoint.GetTagFromString(commandLoadedData.GetString("GuardPointTag")),
						};

						setValue(defendAISquad);
						break;

					// Any name outside the four cases, such as one written before a class was
					// renamed, aborts the load.
					default:
						throw new LoadGameException(nameof(AISquadRuntimeDataComponent) + ": Unkown datatype " + commandType);
					}
				}

				return true;
			}

			return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
		}

		public override DeltaEncoderSupportedMemberResult IsSupportedMember(RENSAREN.Client.Savegames.TemplateProviders.ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
		{
			string memberName = memberInfo.Name;

			if (memberName == "CurrentCommand")
			{
				// Both checks run, and their results are combined with the result type's &
				// operator: the member must have the interface type and every discovered
				// implementation must be one of the four listed.
				return CheckMemberType(memberType, typeof(ISquadCommandRuntimeData))
					& CheckHandledSubtypes(typeof(ISquadCommandRuntimeData), new[] { typeof(AnAISquadCommandRuntimeData), typeof(AttackAISquadCommandRuntimeData), typeof(GuardAISquadCommandRuntimeData), typeof(DefendAISquadCommandRuntimeData) });
			}

			return base.IsSupportedMember(templateStorage, memberInfo, memberType);
		}

		/// <summary>
		/// Any type assignable to the given type counts, apart from the type itself, including
		/// derived interfaces and abstract classes, so these also need listing to pass.
		/// </summary>
		private static DeltaEncoderSupportedMemberResult CheckHandledSubtypes(System.Type type, params System.Type[] handledSubTypes)
		{
			List<System.Type> subTypes;
			if (!sSubTypeLookup.TryGetValue(type, out subTypes))
			{
				// Because the result is cached, assemblies loaded after the first check of a type
				// are not scanned again.
				subTypes = AppDomain.CurrentDomain.GetAssemblies()
					.SelectMany(domainAssembly => domainAssembly.GetTypes(), (domainAssembly, assemblyType) => new { domainAssembly, assemblyType })
					.Where(a => type.IsAssignableFrom(a.assemblyType) && a.assemblyType != type)
					.Select(a => a.assemblyType)
					.ToList();

				sSubTypeLookup[type] = subTypes;
			}

			// Set difference of discovered minus handled; for example, if the discovered types
			// were the four handled classes plus one more named Foo, the set left is {Foo} and the
			// message reads "Unhandled subtype(s) Foo for type ISquadCommandRuntimeData".
			HashSet<System.Type> unhandledSubTypes = new HashSet<System.Type>(subTypes);
			unhandledSubTypes.ExceptWith(handledSubTypes);
			// Handled types that were not discovered are ignored; only leftover discovered types
			// fail the check.
			if (unhandledSubTypes.Count > 0)
				return new DeltaEncoderSupportedMemberResult("Unhandled subtype(s) " + String.Join(", ", unhandledSubTypes.Select(t => t.Name).ToArray()) + " for type " + type.Name);

			return DeltaEncoderSupportedMemberResult.Success;
		}
	}
}
