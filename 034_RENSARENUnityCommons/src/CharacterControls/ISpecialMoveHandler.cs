/*
 * Lets a caller register a callback for a special move through CallOnFinished.
 */
using System;

namespace RENSAREN.UnityCommons.CharacterControls {
    public interface ISpecialMoveHandler {
        void CallOnFinished(Action callback);
    }
}
