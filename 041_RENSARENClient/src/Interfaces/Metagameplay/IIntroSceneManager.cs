/*
 * Starts the intro scene and raises an event when it finishes.
 */
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IIntroSceneManager
    {
        event Action OnIntroFinished;

        void Start();
    }
}
