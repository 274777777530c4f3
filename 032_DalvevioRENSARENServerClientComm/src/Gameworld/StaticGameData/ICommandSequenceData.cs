/*
 * Looks up an expected command sequence by id; the bool result reports whether it exists.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface ICommandSequenceData
    {
        bool TryGet(int id, out ExpectedCommandSequence sequence);
    }
}
