/*
 * Declares entity hooks: field calls read from a MessageReader, three state getters returning
 * MessageWriter instances, a string key value and a round change.
 */
using System;
using TormeTo.Protocol;

namespace JalroRix.Designed {
    public interface ISharedEntityEvents
    {
        void onCallField(ushort fieldId, MessageReader reader);
        MessageWriter getDataState();
        string getPKValue();
        MessageWriter getFullDataState();
        MessageWriter getReferenceState();
        void onRoundMove(Int32 CurrentRound);
    }
}
