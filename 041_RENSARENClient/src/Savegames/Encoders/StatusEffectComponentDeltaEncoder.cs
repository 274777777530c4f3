/*
 * After the default encoder restores a StatusEffectComponent, rebuilds its runtime components from
 * the Components definitions and attaches its Modifiers to the entity through the
 * StatusValueSystem.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Savegames.Loading;

namespace RENSAREN.Client.Savegames.Encoders
{
    [UsedImplicitly]
    public class StatusEffectComponentDeltaEncoder : DefaultComponentDeltaEncoder<StatusEffectComponent>
    {
        protected override void OnAllPropertiesLoaded(MetaSystemsContext metaSystemsContext, Entity entity, StatusEffectComponent instance, LoadedObject loadedObject, ISavegameLoadUtilities utilities)
        {
            base.OnAllPropertiesLoaded(metaSystemsContext, entity, instance, loadedObject, utilities);

            // Clearing discards whatever the base load put in the list, so each load gives exactly
            // one fresh instance per definition; two definitions yield two runtime components.
            instance.RuntimeComponents.Clear();
            if (instance.Components != null)
            {
                foreach (IInstantiableComponent component in instance.Components)
                {
                    IInstantiableComponent instance_ = (IInstantiableComponent)component.Instantiate();
                    instance.RuntimeComponents.Add(instance_);
                    // Each new instance is both tracked in RuntimeComponents and registered on the
                    // entity through the entity system.
                    metaSystemsContext.EntitySystem.AddComponent(entity, instance_);
                }
            }
            if (instance.Modifiers != null)
            {
                metaSystemsContext.StatusValueSystem.Attach(entity, instance.Modifiers);
            }
        }
    }
}
