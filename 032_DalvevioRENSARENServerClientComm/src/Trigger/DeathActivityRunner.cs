/*
 * Carries out what happens when an entity dies: Run plays the entity's death activities, if it has
 * any, and then lets world triggers react. Each activity runs at the entity's grid position with a
 * context built from that activity's own number and string entries. Removing the death-activities
 * component after the first run keeps a second Run on the same entity from repeating them. The
 * world trigger evaluation in the OnTriggerStateChange phase happens on every call, with the dead
 * entity as source.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class DeathActivityRunner : IDeathActivityRunner
    {
        private readonly IGameworldInstance mGameworld;

        public DeathActivityRunner(IGameworldInstance gameworld)
        {
            mGameworld = gameworld;
        }

        public void Run(Entity entity)
        {
            if (mGameworld.MetaSystemsContext.EntitySystem.TryGetComponent(entity, out DeathActivitiesComponent component))
            {
                RunActivities(component, entity);
                mGameworld.MetaSystemsContext.EntitySystem.RemoveComponents<DeathActivitiesComponent>(entity);
            }

            mGameworld.TriggerSystem.Evaluate(TurnPhase.OnTriggerStateChange, CreateTriggerContextForWorldTriggers(entity));
        }

        private static TriggerActivityContext CreateTriggerContextForEntityTriggers(ActivityRef deathActivity)
        {
            return new TriggerActivityContext(deathActivity.NumberContextEntries, deathActivity.StringContextEntries);
        }

        private void RunActivities(ActivitiesComponent activities, Entity entity)
        {
            // A component with no activity list runs nothing, and Run still removes the component
            // afterwards.
            if (activities.Activities == null) { return; }

            // Read once before the loop, so all activities share the position the entity had when
            // they started.
            IntVector2D gridPosition = entity.GetAgentGridPosition();

            foreach (ActivityRef activitySpec in activities.Activities)
            {
                mGameworld.ActivitySystem.RunActivity(activitySpec.ActivityId, CreateTriggerContextForEntityTriggers(activitySpec), entity, gridPosition);
            }
        }

        private RuntimeTriggerContext CreateTriggerContextForWorldTriggers(Entity entity)
        {
            MetaSystemsContext services = mGameworld.MetaSystemsContext;
            return RuntimeTriggerContext.CreateDefault(new TriggerParametersBuilder()
                .WithEntitySystem(services.EntitySystem)
                .WithGameworldInstance(mGameworld)
                .WithSource(entity)
                .WithTargetPosition(default(IntVector2D))
                .Build());
        }
    }
}
