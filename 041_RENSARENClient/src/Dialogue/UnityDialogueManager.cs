/*
 * Implements the game's dialogue manager on top of the PixelCrushers Dialogue System. It keeps a
 * list of the Dialogue objects it has created and matches Dialogue System events to them by
 * conversation title. Those events arrive through the DialogueEventCallbacks component found in
 * the scene, and Init wires the start, end and response-menu handlers onto it, so events reach
 * this class only after Init. In a multiplayer game Init also creates a network handler that sends
 * selected answers and reports answers received. Save data is read, reset and restored through
 * PersistentDataManager.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using PixelCrushers.DialogueSystem;


using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Multiplayer;
using UnityEngine;

namespace RENSAREN.Client.Dialogue
{
    public class UnityDialogueManager : IDialogueManager, IDisposable
	{
		/// <summary>
		/// Looked up once in the constructor; the Register methods overwrite its delegates.
		/// </summary>
		DialogueEventCallbacks mCallbacks;
		/// <summary>
		/// Dialogues created here and not yet ended. Lookups take the first entry with a matching
		/// title, so with duplicate titles the earliest one is found.
		/// </summary>
		List<Dialogue> mDialogues = new List<Dialogue>();
        /// <summary>
        /// Created only when Init runs in a multiplayer game; while it is null, SendDialogueAnswer
        /// sends nothing.
        /// </summary>
        DialogueAnswerNetworkHandler mHandler;
		IMultiplayerManager mMultiplayerManager;
        ISystemLayer mSystemLayer;
		public UnityDialogueManager(IMultiplayerManager multiplayerManager, ISystemLayer systemLayer)
		{
			// FindObjectOfType returns null when no such component is in the scene; Init would
			// then throw when it assigns the callbacks.
			mCallbacks = GameObject.FindObjectOfType<DialogueEventCallbacks>();
			mMultiplayerManager = multiplayerManager;
			mSystemLayer = systemLayer;
		}

		void RegisterOnResponseMenu(Action<Response[]> onConversationResponseMenu)
		{
			// Wrapping the action means a null onConversationResponseMenu is tolerated and menu
			// events are simply ignored.
			mCallbacks.OnConversationResponseMenuCallback = (responses) =>
			{
				if (onConversationResponseMenu != null)
					onConversationResponseMenu(responses);
			};
		}

		public void Init(Action<DialogueAnswer> onDialogueAnswerReceived, Action<Response[]> onResponseMenuOpened)
		{
			if (mMultiplayerManager.IsMultiplayerGame)
				mHandler = new DialogueAnswerNetworkHandler(mMultiplayerManager, onDialogueAnswerReceived, mSystemLayer);
			RegisterOnConversationStart();
			RegisterOnConversationEnd();
			RegisterOnResponseMenu(onResponseMenuOpened);
		}

		public void SendDialogueAnswer(IDialogue dialogue, SelectedResponseEventArgs selectedResponse)
		{
			if (mHandler != null)
				mHandler.SendToAll(dialogue, selectedResponse);
		}

		public string GetSaveData()
		{
			return PersistentDataManager.GetSaveData();
		}

		public void ResetSaveData()
		{
			PersistentDataManager.Reset();
		}

		public void RestoreSaveData(string saveData)
		{
			PersistentDataManager.ApplySaveData(saveData);
		}

		/// <summary>
		/// Runs only while a conversation view exists. When an audio listener is present, the voice
		/// playing on it is stopped and the view is marked cancelled; the cancel is fired whether
		/// or not a listener was found.
		/// </summary>
		public void FastForward()
		{
			if (DialogueManager.Instance.ConversationView != null)
			{
				var audioListener = mSystemLayer.AudioEngine.GetCurrentAudioListener();
				if (audioListener != null)
				{
					mSystemLayer.AudioEngine.StopVoiceEvent(audioListener);

					if (DialogueManager.Instance != null && DialogueManager.Instance.ConversationView != null)
						DialogueManager.Instance.ConversationView.SetCancelled(true);
				}

				DialogueManager.Instance.ConversationView.FireCancel();
			}
		}

		public void StartConversation(IDialogue dialogue)
		{
			if (dialogue != null)
				dialogue.Start();
		}

		public void ShowAlert(string alert)
		{
			DialogueManager.ShowAlert(alert);
		}

		public IDialogue CreateConversation(string conversation, bool canRespond, Action<string> onContinueGameplay, string parameter = null)
		{
			// Speaker, area and listener become empty strings.
			return CreateConversation(conversation, "", "", "", canRespond, onContinueGameplay, parameter);
		}

		public IDialogue CreateConversation(string conversation, string speaker, string speakerArea, string listener,
			bool canRespond, Action<string> onContinueGameplay, string parameter = null)
		{
			// These are Dialogue System Lua variables, set before the Dialogue is created; each
			// later CreateConversation or Bark overwrites them.
			DialogueLua.SetVariable("Speaker", speaker);
			DialogueLua.SetVariable("Listener", listener);
			DialogueLua.SetVariable("Parameter", parameter);
			DialogueLua.SetVariable("AreaName", speakerArea);
			var dialogue = new Dialogue(conversation, onContinueGameplay, canRespond, speaker, listener, parameter, speakerArea);
			// Kept in the list until its end callback removes it, so the start and end events can
			// be matched to it by title.
			mDialogues.Add(dialogue);
			return dialogue;
		}

		/// <summary>
		/// A conversation marked showAsBark plays as a bark at the given object, which is cast to a
		/// Unity Transform. Any other conversation runs as a full conversation that cannot be
		/// answered and has no continue callback. Unknown titles are only logged.
		/// </summary>
		public void Bark(string conversation, object transform, string speaker, string speakerArea)
		{
			var foundConversation = DialogueManager.MasterDatabase.GetConversation(conversation);
			if (foundConversation != null)
			{
				if (foundConversation.showAsBark)
				{
					DialogueLua.SetVariable("Speaker", speaker);
					DialogueLua.SetVariable("AreaName", speakerArea);

					DialogueManager.Bark(conversation, (Transform)transform);
				}
				else
					StartBarkAsConversation(conversation, speaker, speakerArea);
			}
			else
				Debug.Log("Coversation not found in dialogue database: " + conversation);
		}

		void StartBarkAsConversation(string conversation, string speaker, string speakerarea)
		{
			var dialogue = CreateConversation(conversation, speaker, speakerarea, "", false, null);
			StartConversation(dialogue);
		}

		void StartBarkAsConversation(string conversation)
		{

			var dialogue = CreateConversation(conversation, false, null);
			StartConversation(dialogue);
		}

		public bool HasConversation(string conversation)
		{
			// Searches the master database by exact, case-sensitive title.
			return DialogueManager.MasterDatabase.conversations.FirstOrDefault(p => p.Title.Equals(conversation)) != null;
		}

		public void StopActiveConversations()
		{
			DialogueManager.StopAllConversations();
		}

		/// <summary>
		/// Dialogue System conversations that were not created here find no matching Dialogue and
		/// are ignored.
		/// </summary>
		public void RegisterOnConversationStart()
		{
			mCallbacks.OnDialogueStartCallback = (record) =>
			{
				var dialogue = GetDialogueByTitle(record.Title);
				if (dialogue != null)
					dialogue.InvokeDialogueStart(EventArgs.Empty);
            };
		}

		Dialogue GetDialogueByTitle(string title)
		{
			return mDialogues.FirstOrDefault(p => p.Title.Equals(title));
		}

		public void RegisterOnConversationEnd()
		{
			mCallbacks.OnDialogueEndCallback = (record) =>
			{
				OnDialogueEnd(record);
            };
		}

		void OnDialogueEnd(ActiveConversationRecord record)
		{
			OnDialogueEnd(record.Title);
		}

		/// <summary>
		/// The dialogue is removed before the queue is checked, so a queued conversation with the
		/// same title is matched to another Dialogue in the list, not to the one that just ended.
		/// </summary>
		void OnDialogueEnd(string title)
		{
			var dialogue = GetDialogueByTitle(title);
			if (dialogue != null)
			{
				dialogue.End();
				mDialogues.Remove(dialogue);

				if (dialogue.PauseGameplayUntilCompleted)
					dialogue.ContinueGameplay();

				CheckForQueuedDialogs();
			}
		}

		/// <summary>
		/// Only the first queued conversation is considered. It is started only when a Dialogue
		/// with its title exists here: it is first removed from the queue, then started with the
		/// stored actor, conversant and entry id. Otherwise it stays queued.
		/// </summary>
		void CheckForQueuedDialogs()
		{
			var queuedConv = DialogueManager.Instance.FirstQueuedConversation();
			if (queuedConv != null)
			{
				var queuedDialogue = GetDialogueByTitle(queuedConv.Title);
				if (queuedDialogue != null)
				{
					DialogueManager.Instance.RemoveQueuedConversation(queuedConv);
					queuedDialogue.Start(queuedConv.Actor, queuedConv.Conversant, queuedConv.InitialDialogueEntryID);
				}
			}
		}

        /// <summary>
        /// Disposes only the network handler; the callback delegates and the Lua variables are left
        /// as they are.
        /// </summary>
        public void Dispose()
        {
            if (mHandler != null)
            {
                mHandler.Dispose();
                mHandler = null;
            }
        }
    }
}
