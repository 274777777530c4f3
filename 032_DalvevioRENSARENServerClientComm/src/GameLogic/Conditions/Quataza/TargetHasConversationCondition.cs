/*
 * Entity condition that passes when the dialogue system has a conversation for the source talking
 * to the target.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class TargetHasConversationCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetHasConversationCondition() { }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            IDialogueSystem dialogueSystem = context.GameworldInstance.MetaSystemsContext.DialogueSystem;
            // The id is built from the gameworld, source, target and the fixed "TalkTo" key, and
            // HasConversation then checks that id.
            string conversationId = dialogueSystem.GetConversationId(context.GameworldInstance, context.Source, context.Target, "TalkTo");
            return dialogueSystem.HasConversation(conversationId);
        }
    }
}
