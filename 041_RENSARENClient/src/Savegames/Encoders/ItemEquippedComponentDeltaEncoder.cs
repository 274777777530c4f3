/*
 * Loads an ItemEquippedComponent and takes over its RuntimeComponents member. The saved array is
 * registered with a resolver while members load. After all properties are loaded, a deferred
 * callback asks the same resolver to resolve those components against the entity the item is
 * applied to.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Savegames.Loading;
using Entity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class ItemEquippedComponentDeltaEncoder : DefaultComponentDeltaEncoder<ItemEquippedComponent>
    {
        protected override bool ApplyLoadedMember(ItemEquippedComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            // Returns true whether or not the value is an array, so the base encoder never applies
            // RuntimeComponents and a value that is not an array is dropped without an error.
            if(fieldName == "RuntimeComponents")
            {
                LoadedArray runtimeComponentArray;
                if(loadedValue.TryCast(out runtimeComponentArray))
                {
                    this.mRuntimeComponentsResolver.AddReferencesToResolve(instance, runtimeComponentArray);
                }
                return true;
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        protected override void OnAllPropertiesLoaded(MetaSystemsContext metaSystemsContext, Entity entity, ItemEquippedComponent instance, LoadedObject loadedObject, ISavegameLoadUtilities utilities)
        {
            base.OnAllPropertiesLoaded(metaSystemsContext, entity, instance, loadedObject, utilities);
            // AppliedToEntity is read when the callback runs, not when it is registered; if it is
            // null at that point, nothing is resolved.
            utilities.ResolveLater(u =>
            {
                if(instance.AppliedToEntity != null)
                {
                    this.mRuntimeComponentsResolver.ResolveRuntimeComponents(instance.Components, instance.AppliedToEntity, instance, u);
                }
            });
        }

        /// <summary>
        /// One resolver serves every component this encoder loads, and each array is registered
        /// together with its component instance.
        /// </summary>
        private readonly RuntimeComponentsResolver<ItemEquippedComponent> mRuntimeComponentsResolver = new RuntimeComponentsResolver<ItemEquippedComponent>();
    }
}
