/*
 * Sets up a three-phase defence over the bottom, mid and top areas. In each phase the trigger area
 * is also the area attacked, and the next area up is defended; the last phase attacks and defends
 * the top. Phases can only move upward, and SetPhases also receives phase three as a separate
 * argument. A RadioUsed message, handled once, fixes both default areas to the top and turns off
 * the phase-three dialog through a runtime flag.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public sealed class RadioTowerCommander : GuardBaseCommander
	{
		private const string MESSAGE_RADIOUSED = "RadioUsed";

		private readonly Hierarchy.Reasoning.AreaOfInterestWrapper mAreaOfInterestTop;
		private readonly RadioTowerCommanderRuntimeDataComponent mRuntimeData;

		public RadioTowerCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
			mRuntimeData = GetRuntimeData<RadioTowerCommanderRuntimeDataComponent>();

			mMinimumAttackerCount = 4;

			var AreaOfInterestStart = this.GetAreaOfInterest("AoI_Bottom");
			var AreaOfInterestMid = this.GetAreaOfInterest("AoI_Mid");
			mAreaOfInterestTop = this.GetAreaOfInterest("AoI_Top");

			var phaseOne = new PhaseData
			{
				TriggerArea = AreaOfInterestStart,
				AttackArea = AreaOfInterestStart,
				DefendArea = AreaOfInterestMid,
				OnExecute = ExecutePhaseOne
			};
			var phaseTwo = new PhaseData
			{
				TriggerArea = AreaOfInterestMid,
				AttackArea = AreaOfInterestMid,
				DefendArea = mAreaOfInterestTop,
				OnExecute = ExecutePhaseTwo
			};
			var phaseThree = new PhaseData
			{
				TriggerArea = mAreaOfInterestTop,
				AttackArea = mAreaOfInterestTop,
				DefendArea = mAreaOfInterestTop,
				OnExecute = ExecutePhaseThree
			};

			// Phase one may jump straight to phase three. Phase three is given no transitions
			// here.
			phaseOne.AllowedTransitions = new[] { phaseTwo, phaseThree };
			phaseTwo.AllowedTransitions = new[] { phaseThree };

			SetPhases(new[] { phaseOne, phaseTwo, phaseThree }, phaseThree);

			SubscribeTo(MESSAGE_RADIOUSED, MessageReaction_RadioUsed);
		}

		private void ExecutePhaseOne()
		{
			this.TriggerDialogActivity(GetPhysicalCommander(), "[level]/EnemyGenerics/Commander/PhaseOne");
		}

		private void ExecutePhaseTwo()
		{
			this.TriggerDialogActivity(GetPhysicalCommander(), "[level]/EnemyGenerics/Commander/PhaseTwo");
		}

		private void ExecutePhaseThree()
		{
			// Once RadioUsed is set, entering phase three plays no dialog.
			if (!mRuntimeData.RadioUsed)
			{
				this.TriggerDialogActivity(GetPhysicalCommander(), "[level]/EnemyGenerics/Commander/PhaseThree");
			}
		}

		private void MessageReaction_RadioUsed()
		{
			// Repeat messages do nothing. If the physical commander is dead, the area change still
			// applies and only the dialog is skipped.
			if (!mRuntimeData.RadioUsed)
			{
				mRuntimeData.RadioUsed = true;
				DefaultAttackArea = mAreaOfInterestTop;
				DefaultDefendArea = mAreaOfInterestTop;
				if (IsPhysicalCommanderAlive())
				{
					this.TriggerDialogActivity(GetPhysicalCommander(), "[level]/EnemyGenerics/Commander/RadioUsed");
				}
			}
		}
	}
}
