/*
 * Saves a StateComponent's current state as the integer Id of its state definition, or as null,
 * and on load looks that Id up in the component's own States list. Runtime components are not
 * rebuilt from the save directly. Their loaded array is queued in a RuntimeComponentsResolver, and
 * OnAllPropertiesLoaded schedules resolution against the current state's Components through
 * ResolveLater. It also attaches the current state's modifiers to the entity's status values. This
 * relies on CurrentState being set during member loading, before OnAllPropertiesLoaded runs.
 */
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;

namespace RENSAREN.Client.Savegames.Encoders
{
    [UsedImplicitly]
    public class StateComponentDeltaEncoder : DefaultComponentDeltaEncoder<StateComponent>
    {
        /// <summary>
        /// One resolver is shared by every StateComponent this encoder loads. Both the queuing call
        /// and the later resolve call pass the component instance.
        /// </summary>
        readonly RuntimeComponentsResolver<StateComponent> mRuntimeComponentsResolver = new RuntimeComponentsResolver<StateComponent>();

        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, StateComponent instance, StateComponent template, string fieldName, Type valueType, object instanceValue)
        {
            if (fieldName == nameof(StateComponent.CurrentState))
            {
                // Only the Id is stored, so a state with Id 7 is saved as the int 7. A missing
                // state is saved as an explicit null, which the load path treats as "clear".
                return (instance.CurrentState != null) ? valueFactory.CreateInt(instance.CurrentState.Id) : valueFactory.CreateNull();
            }
            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(StateComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            switch (fieldName)
            {
                case nameof(StateComponent.RuntimeComponents):
                    LoadedArray loadedArray;
                    // A value that is not an array is ignored without error and still returns
                    // true, so nothing is queued for this instance.
                    if (loadedValue.TryCast(out loadedArray))
                    {
                        mRuntimeComponentsResolver.AddReferencesToResolve(instance, loadedArray);
                    }
                    return true;
                case nameof(StateComponent.CurrentState):
                    int stateId;
                    if (loadedValue.TryCast(out stateId))
                    {
                        // The search covers only this instance's States. If the saved Id is no
                        // longer among them, an error is logged and CurrentState keeps its
                        // previous value while loading continues.
                        IStateDefinition state = instance.States.Find(s => s.Id == stateId);
                        if (state == null)
                        {
                            Logger.Default.Error($"{nameof(StateComponentDeltaEncoder)}.{nameof(Load)}: {fieldName}: couldn't find state with id {GameLogicIDs.GetShortPropertyName(stateId)}");
                        }
                        else
                        {
                            instance.CurrentState = state;
                        }
                    }
                    else
                    {
                        // An explicit null clears the state. Any other non-int value, such as a
                        // string, aborts the load.
                        if (loadedValue.IsNull())
                        {
                            instance.CurrentState = null;
                        }
                        else
                        {
                            throw new LoadGameException($"{nameof(StateComponentDeltaEncoder)}.{nameof(Load)}: {fieldName}: Invalid value");
                        }
                    }
                    return true;
                default:
                    return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
            }
        }

        protected override void OnAllPropertiesLoaded(MetaSystemsContext metaSystemsContext, Entity entity, StateComponent instance, LoadedObject loadedObject, ISavegameLoadUtilities utilities)
        {
            // The base runs first, so CurrentState has been applied before it is checked here.
            base.OnAllPropertiesLoaded(metaSystemsContext, entity, instance, loadedObject, utilities);

            // With no current state, nothing is scheduled or attached for this component.
            if (instance.CurrentState != null)
            {
                // The lambda captures the instance and reads CurrentState when it runs, not when
                // it is scheduled, so a change made in between is what gets resolved.
                utilities.ResolveLater(u => mRuntimeComponentsResolver.ResolveRuntimeComponents(instance.CurrentState.Components, entity, instance, u));
                if (instance.CurrentState.Modifiers != null)
                {
                    // Modifiers are attached at once, while runtime component resolution is
                    // deferred.
                    metaSystemsContext.StatusValueSystem.Attach(entity, instance.CurrentState.Modifiers);
                }
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, System.Reflection.MemberInfo memberInfo, Type memberType)
        {
            // Only CurrentState gets its own support check. RuntimeComponents is handled in
            // ApplyLoadedMember but its support check goes to the base.
            if (IsSameMemberInfo(memberInfo, typeof(StateComponent).GetProperty(nameof(StateComponent.CurrentState))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
