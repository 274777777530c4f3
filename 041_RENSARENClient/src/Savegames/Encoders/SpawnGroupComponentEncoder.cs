/*
 * Saves and loads the SpawnGroupData member of a SpawnGroupComponent, keeping only its
 * DeathActivities list; other fields go to the base encoder. Diff writes { DeathActivities: array
 * } using the ActivityRef ToSavedValue extension. ApplyLoadedMember reads that array back with
 * LoadActivityRefs and replaces the whole member through setValue with a new SerializableData
 * holding those refs. IsSupportedMember checks the member type and the type of its DeathActivities
 * property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class SpawnGroupComponentEncoder : DefaultComponentDeltaEncoder<SpawnGroupComponent>
    {
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, SpawnGroupComponent instance, SpawnGroupComponent template, string fieldName, Type valueType, object instanceValue)
        {
            switch (fieldName)
            {
                case "SpawnGroupData":
                    {
                        var result = valueFactory.CreateObject();

                        // DeathActivities is written in full and not compared with the template.
                        result.Store("DeathActivities", instance.SpawnGroupData.DeathActivities.ToSavedValue(valueFactory));

                        return result;
                    }
            }

            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(SpawnGroupComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            switch (fieldName)
            {
                case "SpawnGroupData":
                    {
                        LoadedObject result;

                        // A wrong shape or a missing DeathActivities entry throws
                        // LoadGameException. A failure inside LoadActivityRefs is handled
                        // differently and ends in a return of false.
                        if (!loadedValue.TryCast(out result))
                        {
                            throw new LoadGameException($"{nameof(SpawnGroupComponentEncoder)}.{nameof(ApplyLoadedMember)}(field: {fieldName}): couldn't convert to object");
                        }

                        LoadedArray deathActivitiesLoadedArray;

                        if (!result.TryGet("DeathActivities", out deathActivitiesLoadedArray))
                        {
                            throw new LoadGameException($"{nameof(SpawnGroupComponentEncoder)}.{nameof(ApplyLoadedMember)}(field: {fieldName}): couldn't access '{nameof(SpawnGroup.SerializableData.DeathActivities)}'");
                        }

                        ActivityRef[] deathActivityRefs;

                        if (!deathActivitiesLoadedArray.LoadActivityRefs(fieldName, $"{nameof(SpawnGroupComponentEncoder)}.{nameof(ApplyLoadedMember)}", out deathActivityRefs))
                        {
                            // Here the field is left unset and false is returned instead of
                            // throwing, unlike the checks above.
                            return false;
                        }

                        // The member is replaced by a fresh object, so no other part of the
                        // current SpawnGroupData value is carried over.
                        setValue(new SpawnGroup.SerializableData
                        {
                            DeathActivities = deathActivityRefs
                        });

                        return true;
                    }
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            switch (memberInfo.Name)
            {
                case "SpawnGroupData":
                    // memberType here is SpawnGroup.SerializableData, so GetProperty reads
                    // DeathActivities from that type, and its declared type is passed to
                    // CheckActivityRefsParameter.
                    return CheckMemberType(memberType, typeof(SpawnGroup.SerializableData))
                        & this.CheckActivityRefsParameter<SpawnGroupComponent, IEnumerable<ActivityRef>>(memberType.GetProperty("DeathActivities").PropertyType);
            }

            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
