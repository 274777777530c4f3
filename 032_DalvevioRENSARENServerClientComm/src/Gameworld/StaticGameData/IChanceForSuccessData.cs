/*
 * Maps a float chance, given either as a chance to hit or as a chance for success, to its
 * ChanceForSuccessStepDefinition step.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IChanceForSuccessData
    {
        ChanceForSuccessStepDefinition GetStepFor(float chanceToHit);

        ChanceForSuccessStepDefinition GetForChanceForSuccess(float chanceForSuccess);
    }
}
