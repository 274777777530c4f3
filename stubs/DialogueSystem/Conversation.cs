// Stand-in for the Dialogue System's running conversation: the state (the line being said and
// the player's responses), the controller that walks from an entry along the links whose Lua
// conditions hold, and the records, responses and event arguments handed to the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Subtitle
    {
        public Subtitle(Transform speaker, Transform listener, DialogueEntry dialogueEntry)
        {
            this.speaker = speaker;
            this.listener = listener;
            this.dialogueEntry = dialogueEntry;
        }

        public Transform speaker { get; private set; }
        public Transform listener { get; private set; }
        public DialogueEntry dialogueEntry { get; private set; }
        public string formattedText { get { return dialogueEntry != null ? dialogueEntry.currentDialogueText : ""; } }
    }

    public class Response
    {
        public Response(string formattedText, DialogueEntry destinationEntry, bool enabled)
        {
            this.formattedText = formattedText;
            this.destinationEntry = destinationEntry;
            this.enabled = enabled;
        }

        public string formattedText;
        public DialogueEntry destinationEntry;
        public bool enabled;
    }

    public class SelectedResponseEventArgs : EventArgs
    {
        public SelectedResponseEventArgs(Response response) { this.response = response; }

        public Response response { get; private set; }
        public DialogueEntry DestinationEntry { get { return response != null ? response.destinationEntry : null; } }
    }

    public class ConversationState
    {
        public ConversationState(Subtitle subtitle, Response[] npcResponses, Response[] pcResponses)
        {
            this.subtitle = subtitle;
            this.npcResponses = npcResponses ?? new Response[0];
            this.pcResponses = pcResponses ?? new Response[0];
        }

        public Subtitle subtitle { get; private set; }
        public Response[] npcResponses { get; private set; }
        public Response[] pcResponses { get; private set; }
        public bool HasNPCResponse { get { return npcResponses.Length > 0; } }
        public bool HasPCResponses { get { return pcResponses.Length > 0; } }
        public bool HasAnyResponses { get { return HasNPCResponse || HasPCResponses; } }
        public bool IsGroup { get { return false; } }
    }

    /// <summary>A started (or queued) conversation: its title, participants and start entry.</summary>
    public class ActiveConversationRecord
    {
        public string Title { get; set; }
        public Transform Actor { get; set; }
        public Transform Conversant { get; set; }
        public int InitialDialogueEntryID { get; set; } = -1;
        public ConversationController ConversationController { get; set; }
        public bool IsConversationActive { get { return ConversationController != null && ConversationController.IsActive; } }
    }

    /// <summary>Walks one conversation: shows an entry, offers the responses, follows the choice.</summary>
    public class ConversationController
    {
        private readonly DialogueDatabase mDatabase;
        private readonly List<EventHandler<SelectedResponseEventArgs>> mResponseHandlers = new List<EventHandler<SelectedResponseEventArgs>>();

        internal ConversationController(DialogueDatabase database, ActiveConversationRecord record)
        {
            mDatabase = database;
            Record = record;
            record.ConversationController = this;
        }

        public ActiveConversationRecord Record { get; private set; }
        public bool CanRespond { get; set; } = true;
        public bool IsActive { get; private set; }
        public ConversationState CurrentState { get; private set; }

        internal event Action<ConversationController> Ended;

        public void AddSelectedResponseEventHandler(EventHandler<SelectedResponseEventArgs> handler)
        {
            if (handler != null) mResponseHandlers.Add(handler);
        }

        public void RemoveSelectedResponseEventHandler(EventHandler<SelectedResponseEventArgs> handler)
        {
            if (handler != null) mResponseHandlers.Remove(handler);
        }

        internal void Start(DialogueEntry entry)
        {
            IsActive = true;
            GoTo(entry);
        }

        /// <summary>The player's choice: the handlers hear of it and the conversation moves on to it.</summary>
        public void OnSelectedResponse(SelectedResponseEventArgs e)
        {
            if (!IsActive || e == null) return;
            foreach (var h in mResponseHandlers.ToList()) h(this, e);
            GoTo(e.DestinationEntry);
        }

        public void OnSelectedResponse(object sender, SelectedResponseEventArgs e) { OnSelectedResponse(e); }

        /// <summary>The line shown has been read (or skipped): go on to the next NPC line or end.</summary>
        public void Continue()
        {
            if (!IsActive || CurrentState == null) return;
            if (CurrentState.HasPCResponses) return;
            if (CurrentState.HasNPCResponse) GoTo(CurrentState.npcResponses[0].destinationEntry);
            else Close();
        }

        public void Close()
        {
            if (!IsActive) return;
            IsActive = false;
            if (Ended != null) Ended(this);
        }

        private void GoTo(DialogueEntry entry)
        {
            if (entry == null) { Close(); return; }
            if (!string.IsNullOrWhiteSpace(entry.userScript)) Lua.Run(entry.userScript);
            var npc = new List<Response>();
            var pc = new List<Response>();
            foreach (Link link in entry.outgoingLinks)
            {
                DialogueEntry next = mDatabase.GetDialogueEntry(link);
                // Every link whose destination's Lua condition holds becomes a response, in link
                // order. This stub reads no link priority and treats a false condition only as a
                // block. The Dialogue System instead keeps just the highest-priority links whose
                // conditions hold, and lets an entry marked passthrough hand on its own links.
                if (next == null || !Lua.IsTrue(next.conditionsString)) continue;
                var r = new Response(next.responseButtonText, next, true);
                if (next.isPlayer) pc.Add(r); else npc.Add(r);
            }
            bool speakerIsActor = entry.ActorID == 0 || entry.isPlayer;
            var subtitle = new Subtitle(speakerIsActor ? Record.Actor : Record.Conversant, speakerIsActor ? Record.Conversant : Record.Actor, entry);
            CurrentState = new ConversationState(subtitle, npc.ToArray(), pc.ToArray());
            DialogueManager.Instance.OnConversationState(this);
        }
    }

    /// <summary>What shows the conversation; it can be told the current line was cancelled.</summary>
    public class ConversationView
    {
        private readonly ConversationController mController;

        internal ConversationView(ConversationController controller) { mController = controller; }

        public bool IsCancelled { get; private set; }
        public event EventHandler Cancelled;

        public void SetCancelled(bool cancelled) { IsCancelled = cancelled; }

        /// <summary>Skips the line shown: the cancel event fires and the conversation moves on.</summary>
        public void FireCancel()
        {
            if (Cancelled != null) Cancelled(this, EventArgs.Empty);
            mController.Continue();
            IsCancelled = false;
        }
    }
}
