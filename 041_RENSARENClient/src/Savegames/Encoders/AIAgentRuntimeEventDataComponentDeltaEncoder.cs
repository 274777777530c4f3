/*
 * Saves and loads the list of runtime events on an AI agent component as a savegame array of
 * objects, each holding the event's data hint and event type as integers. Save writes the whole
 * list without looking at the template, so the output is a full copy of the list rather than a
 * difference. Load reads the array back in order and appends a rebuilt event per entry, throwing
 * LoadGameException on a missing array, a non-object entry or a missing field. IsSupportedMember
 * accepts only the members named by the same constants that key the saved data.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Encoders
{
	public class AIAgentRuntimeEventDataComponentDeltaEncoder : AComponentDeltaEncoder<AIAgentRuntimeEventDataComponent>
	{
		/// <summary>
		/// These constants serve both as keys in the saved data and as member names in
		/// IsSupportedMember, so renaming one changes both and makes saves written with the old key
		/// fail in Load.
		/// </summary>
		private const string RUNTIMEEVENTS_FIELD = "RuntimeEvents";
		private const string DATAHINT_FIELD = "DataHint";
		private const string EVENTTYPE_FIELD = "EventType";

		public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AIAgentRuntimeEventDataComponent instance, AIAgentRuntimeEventDataComponent template)
		{
			SavedObject component = valueFactory.CreateObject();
			SavedArray runtimeEvents = valueFactory.CreateArray();

			// One saved object per event, in list order; for example, two events give a
			// two-element array and an empty list gives an empty array.
			foreach(AIAgentRuntimeDataEvent e in instance.RuntimeEvents)
			{
				SavedObject runtimeEvent = valueFactory.CreateObject();
				// Enum values are stored as their underlying integers and cast back in Load, so
				// changing the numeric values of either enum changes what existing saves decode
				// to.
				runtimeEvent.Store(DATAHINT_FIELD, valueFactory.CreateInt((int)e.DataHint));
				runtimeEvent.Store(EVENTTYPE_FIELD, valueFactory.CreateInt((int)e.EventType));

				runtimeEvents.Add(runtimeEvent);
			}

			component.Store(RUNTIMEEVENTS_FIELD, runtimeEvents);

			return component;
		}

		public override void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, AIAgentRuntimeEventDataComponent instance, LoadedObject loadedObject)
		{
			LoadedArray runtimeEventsDataArray;
			// The array must be present even when it is empty, because Save always writes it.
			if (!loadedObject.TryGet(RUNTIMEEVENTS_FIELD, out runtimeEventsDataArray))
				throw new LoadGameException(nameof(AIAgentRuntimeEventDataComponentDeltaEncoder) + "." + nameof(Load) + ": Couldn't find field '" + RUNTIMEEVENTS_FIELD + "'");

			// idx serves only to name the failing entry in the exception messages.
			for(int idx = 0; idx < runtimeEventsDataArray.Count; idx++)
			{
				LoadedObject loadedRuntimeEvent;
				if (!runtimeEventsDataArray[idx].TryCast(out loadedRuntimeEvent))
					throw new LoadGameException(nameof(AIAgentRuntimeEventDataComponentDeltaEncoder) + "." + nameof(Load) + ": '" + RUNTIMEEVENTS_FIELD + "' array entry " + idx + " is not an object!");

				int dataHintData;
				if (!loadedRuntimeEvent.TryGet(DATAHINT_FIELD, out dataHintData))
					throw new LoadGameException(nameof(AIAgentRuntimeEventDataComponentDeltaEncoder) + "." + nameof(Load) + ": '" + RUNTIMEEVENTS_FIELD + "' array entry " + idx + " doesn't have a " + DATAHINT_FIELD + "!");

				int eventTypeData;
				if (!loadedRuntimeEvent.TryGet(EVENTTYPE_FIELD, out eventTypeData))
					throw new LoadGameException(nameof(AIAgentRuntimeEventDataComponentDeltaEncoder) + "." + nameof(Load) + ": '" + RUNTIMEEVENTS_FIELD + "' array entry " + idx + " doesn't have a " + EVENTTYPE_FIELD + "!");

				// Events are appended to whatever the instance's list already holds; nothing here
				// clears it first.
				instance.RuntimeEvents.Add(new AIAgentRuntimeDataEvent()
				{
					DataHint = (AIAgentRuntimeDataHint)dataHintData,
					EventType = (AIAgentRuntimeDataEventType)eventTypeData
				});
			}
		}

		public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, System.Reflection.MemberInfo memberInfo, System.Type memberType)
		{
			// Two member sets are accepted: the component's RuntimeEvents, which must be a List of
			// events, and the event's DataHint and EventType with their enum types; any other
			// member gets the not-supported result.
			if (this.CheckAllowedMembers<AIAgentRuntimeEventDataComponent>
				(memberInfo,
				new AllowedMember(RUNTIMEEVENTS_FIELD, typeof(System.Collections.Generic.List<AIAgentRuntimeDataEvent>))))
				return DeltaEncoderSupportedMemberResult.Success;

			if (this.CheckAllowedMembers<AIAgentRuntimeDataEvent>
				(memberInfo,
				new AllowedMember(DATAHINT_FIELD, typeof(AIAgentRuntimeDataHint)),
				new AllowedMember(EVENTTYPE_FIELD, typeof(AIAgentRuntimeDataEventType))))
				return DeltaEncoderSupportedMemberResult.Success;

			return CreateNotSupportedMemberResult(memberInfo, memberType);
		}
	}
}
