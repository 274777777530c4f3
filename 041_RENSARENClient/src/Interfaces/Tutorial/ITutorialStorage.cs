/*
 * Records which tutorial elements were triggered and answers whether one already was.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface ITutorialStorage
    {
        bool WasAlreadyTriggered(ITutorialElement element);

        void Trigger(ITutorialElement element);
    }
}
