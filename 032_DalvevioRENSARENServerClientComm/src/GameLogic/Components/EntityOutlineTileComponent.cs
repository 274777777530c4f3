/*
 * Component with a private Id that the constructor sets to 0 and that is kept in savegames; the
 * type is marked as added at runtime.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class EntityOutlineTileComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public EntityOutlineTileComponent()
        {
            Id = 0;
        }

        [IncludeInSavegame]
        private int Id;

        /// <summary>
        /// Id is not copied here, so every clone starts at 0 from the constructor.
        /// </summary>
        public object Instantiate()
        {
            return new EntityOutlineTileComponent();
        }
    }
}
