/*
 * Gathers a rebel hideout attack wave by wave, using each agent's squad ID to tell the waves
 * apart. Only when a wave reaches its size is an agent handed to the base commander. Every added
 * agent's squad is first ordered to defend AoI_Main. The Alpha, Foxtrott and Golf squads share the
 * wave-one counter, which fires at 6. Bravo, Charlie, Delta and Echo each have a counter that
 * fires at 3. When any counter reaches its threshold, all five counters reset and
 * base.OnAgentAdded runs for the agent that triggered it.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Goals;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public class RebelHideoutAttackCommander : BaseCommander
    {
        private int mWaveOneCounter;
        private int mWaveTwoCounter;
        private int mWaveThreeCounter;
        private int mWaveFourCounter;
        private int mWaveFiveCounter;

        public RebelHideoutAttackCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator, float defaultFlankerRatio = 0.5f)
            : base(aiTeam, gameworldInstance, randomNumberGenerator, defaultFlankerRatio)
        {
            // Sets the inherited minimum attacker count to 3.
            mMinimumAttackerCount = 3;
        }

        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            if (aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Alpha.Name || aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Foxtrott.Name || aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Golf.Name)
            {
                ++mWaveOneCounter;
            }

            if (aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Bravo.Name)
            {
                ++mWaveTwoCounter;
            }

            if (aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Charlie.Name)
            {
                ++mWaveThreeCounter;
            }

            if (aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Delta.Name)
            {
                ++mWaveFourCounter;
            }

            if (aiAgent.AISquad.SquadID == MapInfos.Map_02_06_RebelHideout.SquadIds.Echo.Name)
            {
                ++mWaveFiveCounter;
            }

            // Runs for every added agent, so a squad gets a new Defend command on AoI_Main with
            // DefendAttacker guard points each time one of its agents arrives.
            aiAgent.AISquad.Defend(this.GetAreaOfInterest("AoI_Main"), Tags.GuardPoint.DefendAttacker);

            // Example: the first five wave-one agents only raise the counter to 5. The sixth makes
            // it 6, which resets all counters and passes that sixth agent to the base. The reset
            // also drops any partial counts, so two Bravo agents counted earlier go back to 0.
            if (mWaveOneCounter == 6 || mWaveTwoCounter == 3 || mWaveThreeCounter == 3 || mWaveFourCounter == 3 || mWaveFiveCounter == 3)
            {
                mWaveOneCounter = 0;
                mWaveTwoCounter = 0;
                mWaveThreeCounter = 0;
                mWaveFourCounter = 0;
                mWaveFiveCounter = 0;
                base.OnAgentAdded(aiAgent);
            }
        }
    }
}
