/*
 * Passes when at least one target in the activity's target workspaces has a conversation with the
 * source. The conversation id is looked up under the "TalkTo" key, and the dialogue system is
 * asked whether that conversation exists.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class HasTargetConversationCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            return context.TargetWorkspaces.Any(target =>
            {
                IDialogueSystem dialogueSystem = context.GameworldInstance.MetaSystemsContext.DialogueSystem;

                // The id is built from the gameworld, the source and the target entity, so each
                // target gets its own lookup; Any stops at the first hit.
                string conversationId = dialogueSystem.GetConversationId(context.GameworldInstance, context.Source, target.Key, @"TalkTo");

                return dialogueSystem.HasConversation(conversationId);
            });
        }
    }
}
