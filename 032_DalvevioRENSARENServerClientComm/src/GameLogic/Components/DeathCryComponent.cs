/*
 * Stores which death cry an entity uses; the value is saved and carried into copies made by
 * Instantiate.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class DeathCryComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public DeathCryComponent()
        {
        }

        [IncludeInSavegame]
        public DeathCryType DeathCry { get; set; }

        public object Instantiate()
        {
            return new DeathCryComponent()
            {
                DeathCry = DeathCry
            };
        }

        /// <summary>
        /// Sets DeathCry back to Scream; since Instantiate copies the current value, whether Reset
        /// ran first decides what a clone gets.
        /// </summary>
        public void Reset()
        {
            DeathCry = DeathCryType.Scream;
        }
    }
}
