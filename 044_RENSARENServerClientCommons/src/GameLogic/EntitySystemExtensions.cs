/*
 * Gets a component of type T for an entity id and returns default(T) instead of failing when the
 * entity system does not contain the id.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic
{
    static class EntitySystemExtensions
    {
        public static T GetComponent<T>(this IEntitySystem entitySystem, int entityId)
        {
            if (!entitySystem.Contains(entityId))
            {
                return default(T);
            }

            Agent agent = entitySystem[entityId];
            return entitySystem.GetComponent<T>(agent);
        }
    }
}
