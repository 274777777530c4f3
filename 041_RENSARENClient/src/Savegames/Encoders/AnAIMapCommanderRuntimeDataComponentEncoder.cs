/*
 * Saves and loads two members of AnAIMapCommanderRuntimeDataComponent by hand and passes all other
 * members to the DefaultComponentDeltaEncoder base. TurnEvents becomes an array of objects, each
 * holding an event's Function string and TargetRound int. EntityTracker becomes one object holding
 * its TrackedAIAgents and TrackedGameLogicIds collections, written with ToSavedValue and read back
 * with LoadFrom. Diff, ApplyLoadedMember and IsSupportedMember switch on the same member names.
 * Every saved key comes from nameof, so renaming a member or nested field changes the key in new
 * saves and stops older saves from matching on load.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using RENSAREN.Client.Savegames.Encoders;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

#endregion

namespace RENSAREN.Client.Savegames.Encoders
{
    /// <summary> Encodes and decodes AnAIMapCommanderRuntimeDataComponent for savegame. </summary>
    /// <seealso cref="DefaultComponentDeltaEncoder{TComponent}" />
    public class AnAIMapCommanderRuntimeDataComponentEncoder : DefaultComponentDeltaEncoder<AnAIMapCommanderRuntimeDataComponent>
    {
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AnAIMapCommanderRuntimeDataComponent instance, AnAIMapCommanderRuntimeDataComponent template, string fieldName, Type valueType, object instanceValue)
        {
            // Only the two named members return from inside the switch; any other name falls
            // through to the base Diff below it.
            switch (fieldName)
            {
                case nameof(AnAIMapCommanderRuntimeDataComponent.TurnEvents):
                    // Each event is written in full, whatever the template holds; an event with
                    // TargetRound 5 becomes an object with its Function string and the int 5.
                    var array = valueFactory.CreateArray();
                    foreach (var turnEvent in instance.TurnEvents)
                    {
                        var savedTurnEvent = valueFactory.CreateObject();
                        savedTurnEvent.Store(nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.Function), valueFactory.CreateString(turnEvent.Function));
                        savedTurnEvent.Store(nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.TargetRound), valueFactory.CreateInt(turnEvent.TargetRound));
                        array.Add(savedTurnEvent);
                    }
                    return array;
                case nameof(AnAIMapCommanderRuntimeDataComponent.EntityTracker):
                    // The tracker's two collections are serialized separately under their own
                    // member names inside one object, which ApplyLoadedMember reads back with
                    // GetArray.
                    var tracker = valueFactory.CreateObject();
                    tracker.Store(nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedAIAgents), instance.EntityTracker.TrackedAIAgents.ToSavedValue(valueFactory));
                    tracker.Store(nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedGameLogicIds), instance.EntityTracker.TrackedGameLogicIds.ToSavedValue(valueFactory));
                    return tracker;
            }
            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(AnAIMapCommanderRuntimeDataComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            switch (fieldName)
            {
                case nameof(AnAIMapCommanderRuntimeDataComponent.TurnEvents):
                    // A fresh list is built from the saved array in stored order and then replaces
                    // the member via setValue; an empty array yields an empty list.
                    var turnEvents = new List<AnAIMapCommanderRuntimeDataComponent.TurnEventData>();
                    var loadTurnEvents = loadedValue.ToArray();
                    foreach (var turnEvent in loadTurnEvents)
                    {
                        var loadedTurnEvent = turnEvent.ToObject();
                        var function = loadedTurnEvent.GetString(nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.Function));
                        // These keys match the ones Diff stores, so the Function and TargetRound
                        // values round-trip unchanged.
                        var targetRound = loadedTurnEvent.GetInt(nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.TargetRound));
                        turnEvents.Add(new AnAIMapCommanderRuntimeDataComponent.TurnEventData() { Function = function, TargetRound = targetRound });
                    }
                    setValue(turnEvents);
                    return true;
                case nameof(AnAIMapCommanderRuntimeDataComponent.EntityTracker):
                    // A new EntityTrackerData is created and its two collections are filled by
                    // LoadFrom from the stored arrays, so the tracker held before loading is
                    // replaced, not merged into.
                    var loadData = new AnAIMapCommanderRuntimeDataComponent.EntityTrackerData();
                    var load = loadedValue.ToObject();
                    loadData.TrackedAIAgents.LoadFrom(load.GetArray(nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedAIAgents)));
                    loadData.TrackedGameLogicIds.LoadFrom(load.GetArray(nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedGameLogicIds)));
                    setValue(loadData);
                    return true;
                // Unlisted members go to the base encoder, whose return value tells the caller
                // whether the member was applied.
                default:
                    return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // The cases mirror those in Diff and ApplyLoadedMember; each one declares its member
            // type and the nested fields that those methods read and write.
            switch (memberInfo.Name)
            {
                case nameof(AnAIMapCommanderRuntimeDataComponent.TurnEvents):
                    // & evaluates both checks and merges their results, so the list type check and
                    // the TurnEventData field check both feed into the answer.
                    return CheckMemberType(memberType, typeof(List<AnAIMapCommanderRuntimeDataComponent.TurnEventData>))
                        & CheckHandledMembers(typeof(AnAIMapCommanderRuntimeDataComponent.TurnEventData), nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.Function), nameof(AnAIMapCommanderRuntimeDataComponent.TurnEventData.TargetRound));
                case nameof(AnAIMapCommanderRuntimeDataComponent.EntityTracker):
                    // The tracker is accepted only as EntityTrackerData with exactly the two
                    // collections that are saved and loaded above.
                    return CheckMemberType(memberType, typeof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData))
                        & CheckHandledMembers(typeof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData), nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedAIAgents), nameof(AnAIMapCommanderRuntimeDataComponent.EntityTrackerData.TrackedGameLogicIds));
            }
            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
