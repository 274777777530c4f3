/*
 * After the default load of a StatusValueModifierComponent, attaches its single Modifier to the
 * entity through the StatusValueSystem, and skips this step when Modifier is null.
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
    public class StatusValueModifierComponentDeltaEncoder : DefaultComponentDeltaEncoder<StatusValueModifierComponent>
    {
        protected override void OnAllPropertiesLoaded(MetaSystemsContext metaSystemsContext, Entity entity, StatusValueModifierComponent instance, LoadedObject loadedObject, ISavegameLoadUtilities utilities)
        {
            // The base runs first so the Modifier field has been restored before the null check
            // and attachment.
            base.OnAllPropertiesLoaded(metaSystemsContext, entity, instance, loadedObject, utilities);

            if (instance.Modifier != null)
            {
                metaSystemsContext.StatusValueSystem.Attach(entity, instance.Modifier);
            }
        }
    }
}
