/*
 * Re-evaluates the trigger system in the after-skill phase each time a skill is executed, so
 * triggers bound to that phase react to skill use. The environment trigger context is created once
 * in the constructor and reused for every evaluation. The skill's source and targets are not
 * passed on.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AfterSkillTriggerActivityListener : IActivityListener
    {
        private readonly RuntimeTriggerContext mEnvironmentTriggerContext;
        private readonly IGameworldInstance mGameworldInstance;

        public AfterSkillTriggerActivityListener(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
            mEnvironmentTriggerContext = RuntimeTriggerContext.CreateEnvironmentContext(gameworldInstance);
        }

        public void SkillWasExecuted(Entity source, IEnumerable<Entity> targets)
        {
            mGameworldInstance.TriggerSystem.Evaluate(TurnPhase.AfterSkill, mEnvironmentTriggerContext);
        }
    }
}
