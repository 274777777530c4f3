/*
 * A gameworld system that takes expected command sequences and can be captured as an
 * ExpectedCommandSequenceControllerSnapshot.
 */
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public interface IExpectedCommandSequenceController : IGameworldSystem, ISnapshotable<ExpectedCommandSequenceControllerSnapshot>
    {
        void AddExpectedCommandSequence(ExpectedCommandSequence expectedCommands);
    }
}
