/*
 * One dialogue that is begun with Start and raises start, end and selected-response events. It
 * carries flags for pausing gameplay, triggering a cutscene, queuing and a new restart point, plus
 * a continue-gameplay callback that takes a string.
 */
using System;
using PixelCrushers.DialogueSystem;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public interface IDialogue
    {
        bool PauseGameplayUntilCompleted { get; }

        bool TriggersCutscene { get; }

        bool IsQueued { get; }

        string Title { get; }

        bool CreateNewRestartPointAfterDialog { get; }

        event EventHandler OnDialogueEnd;

        event EventHandler OnDialogueStart;

        event EventHandler<SelectedResponseEventArgs> OnSelectedResponse;

        void Start();

        void SetContinueGameplayCallback(Action<string> continueGameplayCallback);
    }
}
