using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    /// <summary>
    /// ImplicitFields.AllFields serialises the fields in declared order, so reordering or inserting
    /// fields changes the wire format.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class DialogueAnswer
    {
        // The conversation that the answer is for
        public int ConversationId;

        /// The dialog to respond to
        public int DialogueId;

    }
}
