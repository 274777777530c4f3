/*
 * Accepts an entity only when its Id equals EntityId. The parameterless constructor leaves
 * EntityId at 0 until the property is set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class EntityIdVerification : IVerification<Entity>
    {
        [UsedImplicitly]
        public EntityIdVerification() {}

        public EntityIdVerification(int entityId)
        {
            EntityId = entityId;
        }

        public int EntityId { get; set; }

        public bool Verify(Entity value, VerificationContext context)
        {
            return value.Id == EntityId;
        }
    }
}
