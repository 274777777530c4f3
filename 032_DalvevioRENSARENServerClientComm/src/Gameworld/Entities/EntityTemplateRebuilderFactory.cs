/*
 * Creates rebuilders that share the static data given to the factory, pairing it with a snapshot
 * and a target template on each call.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public class EntityTemplateRebuilderFactory : IEntityTemplateRebuilderFactory
    {
        private readonly IStaticData mStaticData;

        public EntityTemplateRebuilderFactory(IStaticData staticData)
        {
            mStaticData = staticData;
        }

        /// <summary>
        /// Each call returns a new rebuilder bound to the given snapshot and target.
        /// </summary>
        public IEntityTemplateRebuilder Create(EntityTemplate playerCharacterSnapshot, EntityTemplate template) {
            return new EntityTemplateRebuilder(mStaticData, playerCharacterSnapshot, template);
        }
    }
}
