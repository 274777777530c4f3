/*
 * Relays a chosen dialogue response between multiplayer participants. SendToAll reduces a local
 * selection to a DialogueAnswer holding the conversation id and the chosen entry id, then
 * broadcasts it. The handler registered in the constructor deserializes each incoming answer,
 * passes it to the callback and clears multiplayer waiting state. ToArgs rebuilds a response event
 * from an answer, and Dispose ends the registration.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using PixelCrushers.DialogueSystem;
using ProtoBuf;
using System;
using System.IO;

namespace RENSAREN.Client.Multiplayer
{
    public class DialogueAnswerNetworkHandler : IDisposable
    {
        #region Fields

        private IMultiplayerManager mMultiplayerManager;
        private Action<DialogueAnswer> mOnAnswerReceived;
        private ISystemLayer mSystemLayer;

        #endregion Fields

        #region Constructors

        public DialogueAnswerNetworkHandler(IMultiplayerManager manager, Action<DialogueAnswer> onAnswerReceived, ISystemLayer layer)
        {
            mMultiplayerManager = manager;
            mOnAnswerReceived = onAnswerReceived;
            mSystemLayer = layer;

            // The handler is live from construction until Dispose unregisters the same message id.
            mMultiplayerManager.RegisterHandler((short)MessagesID.GameworldDialogueAnswer, OnAnswerReceived);
        }

        #endregion Constructors

        #region Methods

        /// <param name="dialogue">aktueller Dialog</param>
        public void SendToAll(IDialogue dialogue, SelectedResponseEventArgs selectedResponse)
        {
            // Only ids are sent: the receiver resolves them against its own master database, and
            // the conversation is found through the dialogue title.
            var selectedResponseId = selectedResponse.DestinationEntry.id;
            var dialogueAnswer = new DialogueAnswer();
            var conversation = DialogueManager.DatabaseManager.MasterDatabase.GetConversation(dialogue.Title);
            dialogueAnswer.ConversationId = conversation.id;
            dialogueAnswer.DialogueId = selectedResponseId;
            mMultiplayerManager.SendToAll((short)MessagesID.GameworldDialogueAnswer, dialogueAnswer);
        }

        /// <summary>
        /// Reverses SendToAll by looking up the entry from both ids and wrapping it in a Response,
        /// so a remote answer becomes the same event args type as a local selection.
        /// </summary>
        public static SelectedResponseEventArgs ToArgs(DialogueAnswer answer)
        {
            var entry = DialogueManager.DatabaseManager.MasterDatabase.GetDialogueEntry(answer.ConversationId, answer.DialogueId);
            return new SelectedResponseEventArgs(new Response(null, entry, true));
        }

        private void OnAnswerReceived(MultiplayerMessage msg)
        {
            // The message payload is the protobuf-encoded DialogueAnswer.
            var answer = Serializer.Deserialize<DialogueAnswer>(new MemoryStream(msg.Data));

            // With no callback, an answer only resets the waiting state below.
            if (mOnAnswerReceived != null)
            {
                mOnAnswerReceived(answer);
            }

            // A received answer counts as activity, so the unresponsive timer restarts and the
            // wait for ready ends.
            if (mMultiplayerManager.IsMultiplayerGame)
            {
                mMultiplayerManager.ResetUnresponsiveTimer();
                mMultiplayerManager.SetWaitingForReady(false);
            }

            if (mSystemLayer != null)
            {
                mSystemLayer.CloseCurrentPlatformNotification();
            }
        }

        #endregion Methods

        public void Dispose()
        {
            mMultiplayerManager.UnregisterHandler((short)MessagesID.GameworldDialogueAnswer);
        }
    }
}
