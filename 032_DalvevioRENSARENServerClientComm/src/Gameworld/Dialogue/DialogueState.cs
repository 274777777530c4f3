/*
 * Captures a snapshot of the dialogue system's current conversation position: the conversation id,
 * the entry id and the player responses on offer. Current builds the snapshot from
 * DialogueManager, and IsWaitingForAnswer checks whether an answer leads to one of the offered
 * responses. Equality and hashing use only the two ids, so two snapshots at the same entry are
 * equal even when their response lists differ. The ProtoContract attribute serializes all fields
 * implicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class DialogueState : IEquatable<DialogueState>
    {
        private readonly int mConversationId;

        private int ConversationId
        {
            get { return mConversationId; }
        }

        private readonly int mDialogueId;

        private int DialogueId
        {
            get { return mDialogueId; }
        }

        /// <summary>
        /// Responses take no part in equality or hashing.
        /// </summary>
        private readonly List<Response> mResponses;

        public static DialogueState Current
        {
            get
            {
                DialogueEntry dialogueEntry =
                    DialogueManager.CurrentConversationState.subtitle.dialogueEntry;
                int conversationId = dialogueEntry.conversationID;
                int dialogueId = dialogueEntry.id;
                List<Response> responses = new List<Response>();
                // Without player responses the list stays empty, and IsWaitingForAnswer then
                // returns false for every answer.
                if (DialogueManager.CurrentConversationState.HasPCResponses)
                {
                    responses = DialogueManager.CurrentConversationState.pcResponses.ToList();
                }

                return new DialogueState(conversationId, dialogueId, responses);
            }
        }

        /// <summary>
        /// Yields zero ids and an empty response list when no arguments are given.
        /// </summary>
        private DialogueState() : this(0, 0, new List<Response>())
        {
        }

        private DialogueState(int conversationId, int dialogueId, List<Response> responses)
        {
            mConversationId = conversationId;
            mDialogueId = dialogueId;
            mResponses = responses;
        }

        private Response FindResponse(int conversationId, int dialogueId)
        {
            return mResponses.FirstOrDefault(
                p => p.destinationEntry.conversationID == conversationId && p.destinationEntry.id == dialogueId);
        }

        /// <summary>
        /// True when some offered response's destination entry has both the answer's conversation
        /// id and its dialogue id.
        /// </summary>
        public bool IsWaitingForAnswer(DialogueAnswer answer)
        {
            return FindResponse(answer.ConversationId, answer.DialogueId) != null;
        }

        /// <summary>
        /// Two null operands are equal; a null operand never equals a non-null one.
        /// </summary>
        public static bool operator ==(DialogueState left, DialogueState right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(DialogueState left, DialogueState right)
        {
            return !(left == right);
        }

        public bool Equals(DialogueState other)
        {
            return !ReferenceEquals(other, null) && other.ConversationId == ConversationId && other.DialogueId == DialogueId;
        }

        public override bool Equals(object obj)
        {
            if (obj is DialogueState)
            {
                return Equals((DialogueState)obj);
            }

            // Any object that is not a DialogueState falls to reference equality, which returns
            // false.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Mixes the two ids. For example, conversation 2 and dialogue 5 give 2*397 ^ 5 = 794 ^
            // 5 = 799.
            return ConversationId.GetHashCode()*397 ^ DialogueId.GetHashCode();
        }
    }
}
