/*
 * Receives modifiers either one at a time or through a provider, and each Attach overload has a
 * matching Detach.
 */
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface IModifierReceiver
    {
        void Attach(IModifierProvider modifierProvider);
        void Detach(IModifierProvider modifierProvider);

        void Attach(Modifier modifier);
        void Detach(Modifier modifier);
    }
}
