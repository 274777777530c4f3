/*
 * A tutorial switch that takes string-context triggers; presentation arrives as data plus an
 * action, and closing raises an event.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface ITutorialSystem
    {
        bool Enabled { get; set; }
        void Trigger(string context);

        event Action<TutorialPresentationData, Action> PresentTutorial;

        event Action TutorialClosed;
    }
}
