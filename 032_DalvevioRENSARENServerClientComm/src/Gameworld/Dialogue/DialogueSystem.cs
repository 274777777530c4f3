/*
 * Wraps an IDialogueManager for one gameworld. It turns text references into conversation ids
 * using the level name, attaches speaker, target and named-area names, and republishes each
 * dialogue's start and end as events. Init must run so the manager can call back with answers and
 * opened response menus. Answers that arrive before the current DialogueState waits for them are
 * cached and offered when a later menu opens. Lua helpers and named areas are per-world data,
 * cleared when the world instance is about to be disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using PixelCrushers.DialogueSystem;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
	public class DialogueSystem : AnEventPublisher, IGameworldSystem, IDialogueSystem, IEventListener<PreGameworldInstanceDisposedEvent>
	{
		private readonly IDialogueManager mDialogManager;
		private readonly IRandomNumberGenerator mRng;
		private readonly DialogueAnswerCache mDialogueAnswerCache;
		private static readonly NamedAreaDefinition[] sEmptyAreaDefinitions = new NamedAreaDefinition[0];
		private IDialogueLuaConditions mConditions;
		private IDialogueLuaFunctions mFunctions;
		/// <summary>
		/// Starts as the shared empty array, so area lookups need no null check.
		/// </summary>
		private NamedAreaDefinition[] mNamedAreas = DialogueSystem.sEmptyAreaDefinitions;

		public DialogueSystem(IDialogueManager manager, IRandomNumberGenerator rng)
		{
			mDialogManager = manager;
			mRng = rng;
			mDialogueAnswerCache = new DialogueAnswerCache();
			// The manager's save state is reset when the system is built, before any
			// RestoreSaveData call.
			mDialogManager.ResetSaveData();
		}

		public DialogueState CurrentState
		{
			// Read from the static DialogueState.Current, so every DialogueSystem sees the same
			// state.
			get { return DialogueState.Current; }
		}

		public bool IsCurrentStateWaitingForAnswer(DialogueAnswer answer)
		{
			return this.CurrentState.IsWaitingForAnswer(answer);
		}

		public void SendDialogueAnswer(IDialogue dialogue, SelectedResponseEventArgs selectedResponse)
		{
			mDialogManager.SendDialogueAnswer(dialogue, selectedResponse);
		}

		/// <summary>
		/// Both callbacks are optional and can only be set from outside; the Invoke helpers skip
		/// them when unset.
		/// </summary>
		public Action OnDisplayAnswerSelection { private get; set; }
		public Action<DialogueAnswer> OnDisplayAnswer { private get; set; }

		public IDialogue CreateConversation(IGameworldInstance instance, string conversation, bool canRespond, Action<string> onContinueGameplay, string parameter = null)
		{
			// No source or target is passed, so a TalkTo reference resolves to the level name plus
			// "/TalkTo/" with an empty target name.
			string conversationId = this.GetConversationId(instance, null, null, conversation);
			IDialogue dialogue = mDialogManager.CreateConversation(conversationId, canRespond, onContinueGameplay, parameter);
			this.AddEvents(dialogue);
			return dialogue;
		}

		public void StartConversation(IDialogue dialogue)
		{
			mDialogManager.StartConversation(dialogue);
		}

		public void ShowAlert(IGameworldInstance instance, string conversation)
		{
			mDialogManager.ShowAlert(conversation);
		}

		public void SetNamedAreas(NamedAreaDefinition[] namedAreas)
		{
			mNamedAreas = namedAreas ?? DialogueSystem.sEmptyAreaDefinitions;
			// Sorted by Priority, highest first, so GetAreaNameFor returns the highest-priority
			// area containing a position. OrderByDescending is stable, so equal priorities keep
			// their given order.
			mNamedAreas = (from a in mNamedAreas orderby a.Priority descending select a).ToArray();
		}

		public IDialogue CreateConversation(IGameworldInstance instance, Entity source, IntVector2D sourcePosition, Entity target, string textReference,
			bool canRespond, Action<string> onContinueGameplay, string parameter = null)
		{
			string entityTypeName = string.Empty;
			if (source.TryGetComponent(out DialogueNameComponent dialogueSource))
				entityTypeName = dialogueSource.Id;

			string targetName = string.Empty;
			string textRef = GetConversationId(instance, source, target, textReference);

			if (target != null && target.TryGetComponent(out DialogueNameComponent dialogueTarget))
				targetName = dialogueTarget.Id;

			// The area comes from sourcePosition, not from the source entity's own position.
			string areaName = this.GetAreaNameFor(sourcePosition);
			IDialogue dialogue = mDialogManager.CreateConversation(textRef, entityTypeName, areaName, targetName, canRespond, onContinueGameplay, parameter);
			this.AddEvents(dialogue);
			return dialogue;
		}

		/// <summary>
		/// Returns an empty string when no named area contains the position.
		/// </summary>
		public string GetAreaNameFor(IntVector2D position)
		{
			string namedArea = string.Empty;
			foreach (NamedAreaDefinition namedAreaDefinition in mNamedAreas)
			{
				if (namedAreaDefinition.Positions.Contains(position))
				{
					namedArea = namedAreaDefinition.Name;
					break;
				}
			}
			return namedArea;
		}

		public string GetSaveData()
		{
			return mDialogManager.GetSaveData();
		}

		public void RestoreSaveData(string saveData)
		{
			mDialogManager.RestoreSaveData(saveData);
		}

		public void FastForward()
		{
			mDialogManager.FastForward();
		}

		public string GetAreaNameFor(Entity entity)
		{
			return this.GetAreaNameFor(entity.GetAgentGridPosition());
		}

		/// <summary>
		/// With level name L1, "[level]/Intro" becomes "L1/Intro" if the manager has that
		/// conversation, else "Intro". Any reference containing "TalkTo" becomes "L1/TalkTo/" plus
		/// the target's id and ignores the rest of the reference. Other references are returned
		/// unchanged.
		/// </summary>
		public string GetConversationId(IGameworldInstance instance, Entity source, Entity target, string textReference)
		{
			string entityTypeName = string.Empty;
			if (source != null && source.TryGetComponent(out DialogueNameComponent dialogueSource))
				entityTypeName = dialogueSource.Id;

			string targetName = string.Empty;
			if (target != null && target.TryGetComponent(out DialogueNameComponent dialogueTarget))
				targetName = dialogueTarget.Id;
			
			string levelName = instance.LevelInformations.Name;

			if (textReference.Contains("TalkTo"))
			{
				return string.Concat(levelName, "/TalkTo/", targetName);
			}
			
			if (textReference.StartsWith("[level]"))
			{
				var idWithLevelName = textReference.Replace("[level]", levelName);
				if (HasConversation(idWithLevelName))
				{
					textReference = idWithLevelName;
				}
				else
				{
					textReference = textReference.Replace("[level]/", "");
				}
			}

			return textReference;
		}

		public void StopActiveConversations()
		{
			mDialogManager.StopActiveConversations();
		}

		public bool HasConversation(string conversation)
		{
			return mDialogManager.HasConversation(conversation);
		}

		public void Bark(IGameworldInstance instance, string textReference, Entity entity, IntVector2D entityPosition, object transform)
		{
			string textRef = GetConversationId(instance, entity, null, textReference);
			string entityTypeName = "";

			if (entity != null && entity.TryGetComponent(out DialogueNameComponent dialogue))
			{
				entityTypeName = dialogue.Id;
			}

			// The entity type name stays empty for a null entity or one without a
			// DialogueNameComponent.
			mDialogManager.Bark(textRef, transform, entityTypeName, this.GetAreaNameFor(entityPosition));
		}

		/// <summary>
		/// Each helper is built only when absent, so repeated calls keep the first instance's
		/// helpers until DisposeGameWorldData clears them.
		/// </summary>
		public void RegisterLuaFunctions(IGameworldInstance instance)
		{
			if (mFunctions == null)
			{
				mFunctions = new DialogueLuaFunctions(instance, mRng);
			}

			if (mConditions == null)
			{
				mConditions = new DialogueLuaConditions(instance, mRng);
			}
		}

		/// <summary>
		/// Also disposes the manager, unlike the pre-dispose event handler, which only clears
		/// per-world data.
		/// </summary>
		public void Dispose()
		{
			mDialogManager.Dispose();
			DisposeGameWorldData();
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			DisposeGameWorldData();
		}

		public void Init()
		{
			// Registers the two private callbacks below with the manager; this is how answers and
			// opened response menus reach this class.
			mDialogManager.Init(OnDialogueAnswerReceived, OnResponseMenuOpened);
		}

		/// <summary>
		/// Signals the selection display first, then shows a cached answer only if one matches the
		/// current state.
		/// </summary>
		private void OnResponseMenuOpened(Response[] responses)
		{
			this.InvokeDisplayAnswerSelection();
			DialogueAnswer answer = this.PickAnswer(responses);
			if (answer != null)
			{
				this.InvokeDisplayAnswer(answer);
			}
		}

		private void InvokeDisplayAnswerSelection()
		{
			if (OnDisplayAnswerSelection != null)
			{
				OnDisplayAnswerSelection();
			}
		}

		private void InvokeDisplayAnswer(DialogueAnswer answer)
		{
			if (OnDisplayAnswer != null)
			{
				OnDisplayAnswer(answer);
			}
		}

		/// <summary>
		/// An answer the current state is not yet waiting for is kept for a later response menu.
		/// </summary>
		private void OnDialogueAnswerReceived(DialogueAnswer answer)
		{
			if (this.CurrentState.IsWaitingForAnswer(answer))
			{
				this.InvokeDisplayAnswer(answer);
			}
			else
			{
				mDialogueAnswerCache.Add(answer);
			}
		}

		/// <summary>
		/// Only the first cached answer is tried. If it does not match the current state, it stays
		/// cached and null is returned, even if a later cached answer would match. An empty
		/// response list returns null without touching the cache.
		/// </summary>
		private DialogueAnswer PickAnswer(Response[] responses)
		{
			if (responses.Any())
			{
				DialogueAnswer first = mDialogueAnswerCache.GetFirst();
				if (first != null && this.CurrentState.IsWaitingForAnswer(first))
				{
					mDialogueAnswerCache.Remove(first);
					return first;
				}
			}
			return null;
		}

		private void AddEvents(IDialogue dialogue)
		{
			dialogue.OnDialogueStart += OnDialogueStart;
			dialogue.OnDialogueEnd += OnDialogueEnd;
		}

		/// <summary>
		/// Both handlers are removed once the dialogue ends, so the ended dialogue no longer calls
		/// into this system. The published event takes its Id from the dialogue's Title.
		/// </summary>
		private void OnDialogueEnd(object sender, EventArgs e)
		{
			if (sender is IDialogue)
			{
				IDialogue dialogue = sender as IDialogue;
				dialogue.OnDialogueEnd -= OnDialogueEnd;
				dialogue.OnDialogueStart -= OnDialogueStart;

				this.Publish(new DialogueEndEvent()
				{
					Id = dialogue.Title,
					PauseGameplayUntilCompleted = dialogue.PauseGameplayUntilCompleted,
					TriggersCutscene = dialogue.TriggersCutscene,
					CreateNewRestartPointAfterDialog = dialogue.CreateNewRestartPointAfterDialog
				});
			}
		}

		private void OnDialogueStart(object sender, EventArgs e)
		{
			if (sender is IDialogue)
			{
				IDialogue dialogue = sender as IDialogue;
				this.Publish(new DialogueStartEvent() { Id = dialogue.Title, PauseGameplayUntilCompleted = dialogue.PauseGameplayUntilCompleted });
			}
		}

		/// <summary>
		/// Resets the named areas to the empty array and disposes the Lua helpers, nulling them so
		/// the next RegisterLuaFunctions call builds fresh ones.
		/// </summary>
		private void DisposeGameWorldData()
		{
			this.SetNamedAreas(null);

			if (mFunctions != null)
			{
				mFunctions.Dispose();
				mFunctions = null;
			}

			if (mConditions != null)
			{
				mConditions.Dispose();
				mConditions = null;
			}
		}
	}
}
