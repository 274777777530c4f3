/*
 * Receives dialogue start and end records and the response menu as PixelCrushers Dialogue System
 * types.
 */
using PixelCrushers.DialogueSystem;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public interface IDialogueCallbacks
    {
        void OnDialogueStart(ActiveConversationRecord record);

        void OnDialogueEnd(ActiveConversationRecord record);

        void OnConversationResponseMenu(Response[] responses);
    }
}
