/*
 * Holds a weight value that is saved and marked as added at runtime; Instantiate copies Weight
 * into a fresh instance.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class PreferredTargetComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public PreferredTargetComponent()
        {
        }

        /// <summary>
        /// Being a float field, this is 0 until it is set.
        /// </summary>
        [IncludeInSavegame]
        public float Weight;

        public object Instantiate() =>
            new PreferredTargetComponent { Weight = Weight };
    }
}
