/*
 * Turns a tutorial trigger and its source element into executable actions, and is handed a mission
 * action receiver through Set.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface ITutorialActionFactory
    {
        IEnumerable<IExecutableTutorialAction> GetTutorialActionsForTrigger(TutorialTrigger trigger, ITriggerableElement triggerSource);
        void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver);
    }
}
