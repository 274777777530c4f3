/*
 * Writes a StatusValueContainer as an object whose StatusValues array lists each status value's Id
 * and internal float value. The template is not consulted, so the full set is always saved. Load
 * reads the array back and forces each value onto the matching status value already in the
 * container; it never creates or removes entries. IsSupportedMember accepts only the private
 * mStatusValues field, checked against the listed StatusValue member names, and reports every
 * other member as unsupported.
 */
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using System;
using System.Reflection;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class StatusValueContainerDeltaEncoder : AComponentDeltaEncoder<StatusValueContainer>
    {
        private const string STATUSVALUES_FIELD = "StatusValues";
        private const string ID_FIELD = "Id";
        private const string VALUE_FIELD = "Value";

        public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, StatusValueContainer instance, StatusValueContainer template)
        {
            SavedObject result = valueFactory.CreateObject(instance);

            SavedArray savedArray = valueFactory.CreateArray();
            foreach (StatusValue statusValue in instance)
            {
                SavedObject savedstatusValue = valueFactory.CreateObject();
                savedstatusValue.Store(ID_FIELD, valueFactory.CreateInt(statusValue.Id));
                // The internal value is read through an ISaveableStatusValue cast. A StatusValue
                // that does not implement that interface throws InvalidCastException during save.
                savedstatusValue.Store(VALUE_FIELD, valueFactory.CreateFloat(((ISaveableStatusValue)statusValue).InternalValue));
                savedArray.Add(savedstatusValue);

            }
            result.Store(STATUSVALUES_FIELD, savedArray);

            return result;
        }

        public override void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, StatusValueContainer instance, LoadedObject loadedObject)
        {
            LoadedArray loadedArray;
            // A missing or non-array StatusValues entry aborts the load.
            if (!loadedObject.TryGet(STATUSVALUES_FIELD, out loadedArray))
            {
                throw new LoadGameException($"{nameof(StatusValueContainerDeltaEncoder)}.{nameof(Load)}: Can't retrieve '{STATUSVALUES_FIELD}'.");
            }

            foreach (LoadedValue loadedStatusValue in loadedArray)
            {
                LoadedObject loadedStatusValueObject;
                if (!loadedStatusValue.TryCast(out loadedStatusValueObject))
                {
                    throw new LoadGameException($"{nameof(StatusValueContainerDeltaEncoder)}.{nameof(Load)}: Can't cast entry to object");
                }

                int id;
                if (!loadedStatusValueObject.TryGet(ID_FIELD, out id))
                {
                    throw new LoadGameException($"{nameof(StatusValueContainerDeltaEncoder)}.{nameof(Load)}: Can't retrieve {ID_FIELD}");
                }
                float value;
                if (!loadedStatusValueObject.TryGet(VALUE_FIELD, out value))
                {
                    throw new LoadGameException($"{nameof(StatusValueContainerDeltaEncoder)}.{nameof(Load)}: Can't retrieve {VALUE_FIELD}");
                }

                StatusValue foundStatusValue;
                // Unknown ids are logged and skipped. For example, if the save holds ids 3 and 9
                // but the container has only 3, then 3 is forced, 9 logs an error, and loading
                // continues. Container entries absent from the save keep their current values.
                if(instance.TryGet(id, out foundStatusValue))
                {
                    foundStatusValue.SetForcedValue(value);
                }
                else
                {
                    Logger.Default.Error($"Couldn't find statusvalue {GameLogicIDs.GetShortPropertyName(id)}");
                }
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // The field is found by its private name through reflection, so renaming mStatusValues
            // in StatusValueContainer stops this match.
            if (IsSameMemberInfo(memberInfo, typeof(StatusValueContainer).GetField("mStatusValues", BindingFlags.Instance | BindingFlags.NonPublic)))
            {
                // The list includes members that Save does not write, such as the min, max and
                // modifier fields. A new StatusValue member must be added here and, if it needs
                // persisting, also to Save and Load.
                return CheckHandledMembers(typeof(StatusValue), new[]
                {
                    ID_FIELD,
                    nameof(StatusValue.MaxValue),
                    nameof(StatusValue.MinValue),
                    "mInternalValue",
                    "mModifiersCurrent",
                    "mModifiersMin",
                    "mModifiersMax",
                    "mInitialMax", 
                    "mInitialMin",
                    "MaxCapsAtOne",
                    "Modifiers"
                });
            }
            // Unlike the default-derived encoders, there is no base fallback; any other member is
            // unsupported.
            return CreateNotSupportedMemberResult(memberInfo, memberType);
        }
    }
}
