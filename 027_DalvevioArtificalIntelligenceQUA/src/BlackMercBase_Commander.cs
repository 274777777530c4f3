/*
 * Sets up a four-phase defence for the black-merc base. The constructor looks up four areas of
 * interest and builds one phase for each, ordered outside, bottom, mid, top. Each phase is
 * triggered in its own area, attacks that area and defends the next area inward; the top phase
 * defends itself. Phases one and two may only move to later phases, and phases three and four get
 * no transitions here. The phase callbacks play a dialog line for the physical commander and
 * change the minimum attacker count, which is set to 4 on the first update.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    public sealed class BlackMercBase_Commander : BlackMercBaseCommander
    {
        private const string DIALOG_PHASE_THREE = "03-01_BlackMercBase/Commander/BackToRidge";
        private const string DIALOG_PHASE_TWO = "03-01_BlackMercBase/Commander/FallBack";
        private const string DIALOG_PHASE_ONE = "03-01_BlackMercBase/Commander/DefendBottom";
        private const string DIALOG_RED_ALARM = "03-01_BlackMercBase/Commander/RedAlarm";

        public BlackMercBase_Commander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            var topArea = this.GetAreaOfInterest("AoI_Top");
            var midArea = this.GetAreaOfInterest("AoI_Mid");
            var bottomArea = this.GetAreaOfInterest("AoI_Bottom");
            var outsideArea = this.GetAreaOfInterest("AoI_Outside");

            var phaseOne = new PhaseData
                           {
                               OnExecute = this.ExecutePhaseOne,
                               TriggerArea = outsideArea,
                               AttackArea = outsideArea,
                               DefendArea = bottomArea
                           };
            var phaseTwo = new PhaseData
                           {
                               OnExecute = this.ExecutePhaseTwo,
                               TriggerArea = bottomArea,
                               AttackArea = bottomArea,
                               DefendArea = midArea
                           };
            var phaseThree = new PhaseData
                             {
                                 OnExecute = this.ExecutePhaseThree,
                                 TriggerArea = midArea,
                                 AttackArea = midArea,
                                 DefendArea = topArea
                             };
            // Reuses ExecutePhaseThree, so reaching the top plays the same dialog and sets the
            // same count of 3 as the mid phase.
            var phaseFour = new PhaseData
                            {
                                OnExecute = this.ExecutePhaseThree,
                                TriggerArea = topArea,
                                AttackArea = topArea,
                                DefendArea = topArea
                            };

            // Transitions von Phasen in der Map eintragen!
            phaseOne.AllowedTransitions = new[] { phaseTwo, phaseThree, phaseFour };
            // Listing phases that are not adjacent lets a transition skip a phase, for example
            // from phaseOne straight to phaseFour.
            phaseTwo.AllowedTransitions = new[] { phaseThree, phaseFour };

            // The mid phase, phaseThree, is passed as the second argument next to the full list of
            // four phases.
            this.SetPhases(new[] { phaseOne, phaseTwo, phaseThree, phaseFour }, phaseThree);
        }

        protected override void OnFirstUpdate()
        {
            // Assigned before the base call, so anything the base first update does with the count
            // already sees 4.
            mMinimumAttackerCount = 4;
            base.OnFirstUpdate();
        }

        private void ExecutePhaseOne()
        {
            this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_PHASE_ONE);
        }

        private void ExecutePhaseTwo()
        {
            this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_PHASE_TWO);
            // Falling back to the mid area raises the minimum to 6, and phase three later lowers
            // it to 3.
            mMinimumAttackerCount = 6;
        }

        private void ExecutePhaseThree()
        {
            this.TriggerDialogActivity(this.GetPhysicalCommander(), DIALOG_PHASE_THREE);
            mMinimumAttackerCount = 3;
        }
    }
}
