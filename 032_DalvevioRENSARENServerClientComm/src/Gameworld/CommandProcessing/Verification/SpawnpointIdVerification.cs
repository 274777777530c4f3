/*
 * Accepts an entity whose gameplay properties component has a CharacterId equal to SpawnId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class SpawnpointIdVerification : IVerification<Entity>
    {
        [UsedImplicitly]
        public SpawnpointIdVerification() { }

        public SpawnpointIdVerification(string spawnId)
        {
            SpawnId = spawnId;
        }

        public string SpawnId { get; set; }

        public bool Verify(Entity value, VerificationContext context)
        {
            GameplayPropertiesComponent gameplayPropertiesComponent;
            // Entities without the component fail. The string == compares by value, ordinal and
            // case-sensitive, so a difference in letter case does not match.
            return value.TryGetComponent(out gameplayPropertiesComponent) && gameplayPropertiesComponent.CharacterId == SpawnId;
        }
    }
}
