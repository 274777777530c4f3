/*
 * Holds a reference to an Entity that is marked IncludeInSavegame and skipped by FullSerializer.
 * Instantiate returns an empty component, so the Entity is never carried over to copies.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class CurrentSelectedItemComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        [FullSerializer.fsIgnore]
        public Entity Entity { get; set; }

        [UsedImplicitly]
        public CurrentSelectedItemComponent ()
        {

        }

        public object Instantiate ()
        {
            return new CurrentSelectedItemComponent ();
        }
    }
}
