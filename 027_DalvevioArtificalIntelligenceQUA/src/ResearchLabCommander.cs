/*
 * Sets up a two-phase guard commander for a research lab, with one phase outside and one inside.
 * Each phase uses a single area of interest as its trigger, attack and defend area. Phase one is
 * the starting phase and lists phase two as its only allowed transition. Phase two is given no
 * AllowedTransitions here.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Goals;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public class ResearchLabCommander : GuardBaseCommander
    {
        public ResearchLabCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            // Sets the inherited minimum attacker count to 4.
            mMinimumAttackerCount = 4;
            // Both areas are looked up by name in the constructor, before any phase exists.
            var outsideAoI = this.GetAreaOfInterest("AoI_Outside");
            var insideAoI = this.GetAreaOfInterest("AoI_Inside");

            var phaseOne = new PhaseData
            {
                TriggerArea = outsideAoI, AttackArea = outsideAoI, DefendArea = outsideAoI, OnExecute = ExecutePhaseOne
            };
            var phaseTwo = new PhaseData
            {
                TriggerArea = insideAoI, AttackArea = insideAoI, DefendArea = insideAoI, OnExecute = ExecutePhaseTwo
            };

            // The only transition declared here is from outside to inside.
            phaseOne.AllowedTransitions = new[] {phaseTwo};

            // Registers both phases and makes phaseOne the active one at the start.
            SetPhases(new[] { phaseOne, phaseTwo }, phaseOne);
        }

        private void ExecutePhaseOne() { }

        private void ExecutePhaseTwo() { }
    }
}
