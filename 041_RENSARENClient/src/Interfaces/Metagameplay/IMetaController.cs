/*
 * Disposable top-level meta controller: it starts, returns to the main menu, and takes a
 * write-only mission-end transition controller.
 */
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaController : IDisposable
    {
        void Start();
        void TransitionToMainMenu();
        IMissionEndTransitionController MissionEndTransitionController { set; }
    }
}
