/*
 * Wraps one named conversation from the Dialogue System database behind IDialogue and ties its
 * start and end to gameplay. The flag properties look the conversation up by title in the master
 * database on each read, so they follow the database as it is at that moment. Start copies
 * speaker, listener, parameter and location into Lua variables, starts the conversation, passes
 * the response setting and handler to the conversation controller and broadcasts the start. It
 * then releases gameplay through the stored callback unless the conversation is queued or marked
 * to pause. End removes the response handler and raises OnDialogueEnd.
 */
using System;
using System.Text;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace RENSAREN.Client.Dialogue
{
    /// <inheritdoc />
    public class Dialogue : IDialogue
    {
        /// <summary>
        /// Reads false when no conversation with this title exists, and Start uses this to decide
        /// whether to release gameplay at once.
        /// </summary>
        public bool PauseGameplayUntilCompleted
        {
            get
            {
                var conversation = DialogueManager.MasterDatabase.GetConversation(mConversation);
                return conversation != null && conversation.pauseGameUntilCompleted;
            }
        }

        public bool TriggersCutscene
        {
            get
            {
                var conversation = DialogueManager.MasterDatabase.GetConversation(mConversation);
                return conversation != null && conversation.triggersCutscene;
            }
        }

        public bool IsQueued { get { return DialogueManager.Instance.IsQueuedConversation(mConversation); } }

        public string Title { get { return mConversation; } }

        public bool CreateNewRestartPointAfterDialog
        {
            get
            {
                var conversation = DialogueManager.MasterDatabase.GetConversation(mConversation);
                return conversation != null && conversation.createNewRestartPointAfterDialog;
            }
        }

        /// <summary>
        /// Holds whatever record the last Start received, which may be null if the conversation did
        /// not start.
        /// </summary>
        private ActiveConversationRecord mRecord;
        private readonly string mConversation;
        private Action<string> mContinueGameplayCallback;

        private bool mCanRespond;

        private string mSpeaker;
        private string mListener;
        private string mParameter;
        private string mLocation;

        public Dialogue(string conversation, Action<string> continueGameplayCallback, bool canRespond, string speaker, string listener, string parameter, string location)
        {
            mConversation = conversation;
            mCanRespond = canRespond;
            mSpeaker = speaker;
            mListener = listener;
            mParameter = parameter;
            mLocation = location;
            SetContinueGameplayCallback(continueGameplayCallback);
        }

        /// <summary>
        /// Replaces any pending callback; because ContinueGameplay clears the callback after
        /// calling it, setting it again lets gameplay be released once more.
        /// </summary>
        public void SetContinueGameplayCallback(Action<string> continueGameplayCallback)
        {
            mContinueGameplayCallback = continueGameplayCallback;
        }

        public event EventHandler OnDialogueEnd;
        public event EventHandler OnDialogueStart;
        public event EventHandler<SelectedResponseEventArgs> OnSelectedResponse;

        public void InvokeDialogueStart(EventArgs eventArgs)
        {
            if (OnDialogueStart != null)
            {
                OnDialogueStart(this, eventArgs);
            }
        }

        public void InvokeDialogueEnd(EventArgs eventArgs)
        {
            if (OnDialogueEnd != null)
            {
                OnDialogueEnd(this, eventArgs);
            }
        }

        /// <summary>
        /// Only removes the response handler when a controller exists; OnDialogueEnd is raised
        /// either way.
        /// </summary>
        public void End()
        {
            if (DialogueManager.ConversationController != null)
            {
                DialogueManager.ConversationController.RemoveSelectedResponseEventHandler(OnSelectedResponse);
            }

            InvokeDialogueEnd(EventArgs.Empty);
        }

        /// <summary>
        /// Same as Start() but hands the actor, the conversant and the entry id to start from to
        /// the dialogue manager.
        /// </summary>
        public void Start(Transform actor, Transform conversant, int initialDialogueEntryID)
        {
            // The Lua variables must be set before StartConversation so the conversation's scripts
            // and text can read them once it begins.
            DialogueLua.SetVariable("Speaker", mSpeaker);
            DialogueLua.SetVariable("Listener", mListener);
            DialogueLua.SetVariable("Parameter", mParameter);
            DialogueLua.SetVariable("AreaName", mLocation);

            var record = DialogueManager.StartConversation(mConversation, actor, conversant, initialDialogueEntryID);
            StartRecord(record);
        }

        public void Start()
        {
            DialogueLua.SetVariable("Speaker", mSpeaker);
            DialogueLua.SetVariable("Listener", mListener);
            DialogueLua.SetVariable("Parameter", mParameter);
            DialogueLua.SetVariable("AreaName", mLocation);

            var record = DialogueManager.StartConversation(mConversation, false);
            StartRecord(record);
        }

        /// <summary>
        /// OnSelectedResponse is passed as its current delegate value, so handlers must be
        /// subscribed before Start for the controller to receive them.
        /// </summary>
        private void StartRecord(ActiveConversationRecord record)
        {
            if (DialogueManager.ConversationController != null)
            {
                DialogueManager.ConversationController.CanRespond = mCanRespond;
                DialogueManager.ConversationController.AddSelectedResponseEventHandler(OnSelectedResponse);
            }
            
            Start(record);
        }

        private void Start(ActiveConversationRecord record)
        {
            mRecord = record;
            if (mRecord != null)
            {
                DialogueManager.Instance.BroadcastDialogueStart(mRecord);
            }

            // A queued conversation returns here with the callback still stored, so gameplay is
            // released later through ContinueGameplay.
            if (IsQueued)
            {
                return;
            }

            // A null record or a conversation that does not pause releases gameplay right away, so
            // callers are not left waiting.
            if (mRecord == null || !PauseGameplayUntilCompleted)
            {
                ContinueGameplay();
            }
        }

        /// <summary>
        /// Calls the callback with the conversation title at most once, then clears it.
        /// </summary>
        public void ContinueGameplay()
        {
            if (mContinueGameplayCallback != null)
            {
                mContinueGameplayCallback(mConversation);
                mContinueGameplayCallback = null;
            }
        }

        /// <summary>
        /// Gives the title followed by a line break.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(mConversation);
            return sb.ToString();
        }
    }
}
