/*
 * Wraps the PixelCrushers Dialogue System. Conversations are created, then passed to
 * StartConversation, and answers go back through SendDialogueAnswer. Save data is read, restored
 * or reset as a string. The manager is disposable.
 */
using System;
using PixelCrushers.DialogueSystem;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public interface IDialogueManager : IDisposable
    {
        IDialogue CreateConversation(string conversation, bool canRespond, Action<string> onContinueGameplay, string parameter = null);

        /// <summary>
        /// parameter defaults to null in both overloads; this one also names the speaker, the
        /// speaker area and the listener.
        /// </summary>
        IDialogue CreateConversation(string conversation, string speaker, string speakerArea, string listener, bool canRespond, Action<string> onContinueGameplay, string parameter = null);

        void StartConversation(IDialogue dialoge);

        void Init(Action<DialogueAnswer> onDialogueAnswerReceived, Action<Response[]> onResponseMenu);

        void ShowAlert(string alert);

        void Bark(string conversation, object transform, string speaker, string speakerArea);

        bool HasConversation(string conversation);

        void StopActiveConversations();

        string GetSaveData();

        void RestoreSaveData(string saveData);

        void FastForward();

        void SendDialogueAnswer(IDialogue dialogue, SelectedResponseEventArgs selectedResponse);

        void ResetSaveData();
    }
}
