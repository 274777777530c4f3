/*
 * The gameworld side of dialogue, joined to the event system. It creates conversations for an
 * instance, either from a source, a target and a text reference or from a conversation name, and
 * starts them. It shows barks and alerts, and resolves area names for an entity or a position.
 * Save data passes through as a string.
 */
using System;
using PixelCrushers.DialogueSystem;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public interface IDialogueSystem : IEventSystemInterest
    {
        void SetNamedAreas(NamedAreaDefinition[] namedAreas);
        IDialogue CreateConversation(IGameworldInstance instance, Entity source, IntVector2D sourcePosition, Entity target, string textReference, bool canRespond, Action<string> onContinueGameplay, string parameter = null);

        IDialogue CreateConversation(IGameworldInstance instance, string conversation, bool canRespond, Action<string> onContinueGameplay, string parameter = null);

        void StartConversation(IDialogue dialogue);

        bool HasConversation(string conversation);
        void RegisterLuaFunctions(IGameworldInstance instance);

        string GetConversationId(IGameworldInstance instance, Entity source, Entity target, string textReference);

        void Bark(IGameworldInstance instance, string textReference, Entity entity, IntVector2D entityPosition, object transform);
        void ShowAlert(IGameworldInstance instance, string conversation);
        void StopActiveConversations();
        string GetAreaNameFor(Entity entity);
        string GetAreaNameFor(IntVector2D position);
        string GetSaveData();

        void RestoreSaveData(string saveData);
        void FastForward();
        void SendDialogueAnswer(IDialogue dialogue, SelectedResponseEventArgs selectedResponse);
        /// <summary>
        /// Both handlers are set-only properties, so this interface can assign them but never read
        /// them back.
        /// </summary>
        Action<DialogueAnswer> OnDisplayAnswer { set; }
        Action OnDisplayAnswerSelection { set; }
        /// <summary>
        /// Lets a caller compare an answer with what CurrentState is waiting for.
        /// </summary>
        bool IsCurrentStateWaitingForAnswer(DialogueAnswer answer);
        DialogueState CurrentState { get; }
    }
}
