/*
 * Lets callers replace the mission-end transition with a custom action and main-menu predicate.
 */
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMissionEndTransitionController : IDisposable
    {
        void SetCustomTransition(Action action, Func<bool> shouldGoToMainMenu );
    }
}
