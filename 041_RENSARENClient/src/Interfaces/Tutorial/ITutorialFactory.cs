/*
 * Creates the reactive tutorial system from a progress controller and a mission action receiver.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface ITutorialFactory
    {
        IReactiveTutorialSystem CreateTutorialSystem(ITutorialProgressController progressController, IMissionTutorialActionReceiver missionTutorialActionReceiver);
    }
}
