/*
 * Customizes the default delta encoding of an AI behaviour configuration component for its
 * SquadInfo member, which is written and read by hand while every other member falls through to
 * the base class. On save a set SquadInfo becomes an object holding its squad ID and tag strings,
 * and an unset one becomes a saved null. On load that same shape is turned back into a
 * SquadSpawnInfo through SquadSpawnInfo.Create, or into null. IsSupportedMember names the
 * SquadSpawnInfo members this handling covers.
 */
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;

using System.Collections.Generic;
using System.Reflection;

using WorldEntity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Savegames.Encoders
{
	public class AIBehaviourConfigurationComponentEncoder : DefaultComponentDeltaEncoder<AIBehaviourConfigurationComponent>
	{
		/// <summary>
		/// SquadInfo is written in full whenever it is set; it is not compared with the template.
		/// </summary>
		protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AIBehaviourConfigurationComponent instance, AIBehaviourConfigurationComponent template, string fieldName, System.Type valueType, object instanceValue)
		{
			// The literals SquadInfo, SquadID and SquadTagStrings appear in Diff,
			// ApplyLoadedMember and IsSupportedMember and must stay identical in all three for
			// saves to round-trip.
			if (fieldName == "SquadInfo")
			{
				if (instance.SquadInfo != null)
				{
					SavedObject squadInfoObject = valueFactory.CreateObject();
					squadInfoObject.Store("SquadID", valueFactory.CreateString(instance.SquadInfo.SquadID));
					squadInfoObject.Store("SquadTagStrings", instance.SquadInfo.SquadTagStrings.ToSavedValue(valueFactory));
					return squadInfoObject;
				}

				return valueFactory.CreateNull();
			}

			return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
		}

		protected override bool ApplyLoadedMember(AIBehaviourConfigurationComponent instance, System.Action<object> setValue, System.Func<object> getValue, string fieldName, System.Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
		{
			if (fieldName == "SquadInfo")
			{
				// A null saved by Diff maps back to a null member; returning true keeps the base
				// class from handling the field again.
				if (loadedValue.IsNull())
				{
					setValue(null);
					return true;
				}

				LoadedObject squadInfoData;
				// Bad or incomplete squad data throws instead of returning false, which stops the
				// load.
				if (!loadedValue.TryCast(out squadInfoData))
					throw new LoadGameException(nameof(AIBehaviourConfigurationComponentEncoder) + "." + nameof(ApplyLoadedMember) + "(fieldName: " + fieldName + "): Couldn't cast data to object!");

				string squadID;
				if (!squadInfoData.TryGet("SquadID", out squadID))
					throw new LoadGameException(nameof(AIBehaviourConfigurationComponentEncoder) + "." + nameof(ApplyLoadedMember) + "(fieldName: " + fieldName + "): Couldn't find '" + "SquadID" + "'!");

				LoadedArray squadTagStringsData;
				if (!squadInfoData.TryGet("SquadTagStrings", out squadTagStringsData))
					throw new LoadGameException(nameof(AIBehaviourConfigurationComponentEncoder) + "." + nameof(ApplyLoadedMember) + "(fieldName: " + fieldName + "): Couldn't find '" + "SquadTagStrings" + "'!");

				// Tag strings are read into a new list, which is then handed to
				// SquadSpawnInfo.Create along with the ID.
				List<string> squadTagStrings = new List<string>();
				squadTagStrings.LoadFrom(squadTagStringsData);

				setValue(SquadSpawnInfo.Create(squadID, squadTagStrings));

				return true;
			}

			return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
		}

		public override DeltaEncoderSupportedMemberResult IsSupportedMember(RENSAREN.Client.Savegames.TemplateProviders.ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
		{
			string memberName = memberInfo.Name;

			if (memberName == "SquadInfo")
			{
				// The two names listed are exactly the SquadSpawnInfo members Diff writes, so
				// adding a member there means listing it here too.
				return CheckHandledMembers(typeof(SquadSpawnInfo), 
					new[] 
					{ 
						"SquadID",
						"SquadTagStrings"
					});
			}

			return base.IsSupportedMember(templateStorage, memberInfo, memberType);
		}
	}
}
