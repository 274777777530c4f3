/*
 * Reacts to an entity's death by adding 1, on the campaign entity, to each status value listed in
 * the dead entity's DeathCounterComponent. Entities without that component are ignored.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health
{
    public class DeathSystem : IDeathSystem
    {
        private readonly IGameworldInstance mGameworldInstance;

        public DeathSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void On(EntityDiedEvent eventData)
        {
            DeathCounterComponent counterComponent;
            if (eventData.Entity.TryGetComponent(out counterComponent))
            {
                // An ID listed twice is incremented twice.
                foreach (int statusValueID in counterComponent.StatusValueIDs)
                {
                    mGameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(mGameworldInstance.CampaignEntity, statusValueID, 1f);
                }
            }
        }
    }
}
