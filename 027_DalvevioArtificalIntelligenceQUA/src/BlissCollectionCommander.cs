/*
 * Sets up the base commander with a 0.75 flanker ratio and a minimum of five attacking agents,
 * assigned after the base constructor so it replaces any restored value.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    using ArtificalIntelligence.QUATAZA.Hierarchy;

    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

    public class BlissCollectionCommander : BaseCommander
    {
        public BlissCollectionCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator, 0.75f)
        {
            this.mMinimumAttackerCount = 5;
        }


    }
}
