/*
 * Enters skill mode for a given skill, for the active skill or for an explicit SkillMode. It
 * exposes Confirm, ConfirmIfHoverd, Pop and an active check. Init takes an ISelection, and the
 * owner disposes the object.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization;
using System;

namespace RENSAREN.Client.UIController.BattleUI
{
	public interface ITwoWaySkillConfirmation : IDisposable
	{
		void SwitchToSkillModeOf(SkillDefinition skill);
		void EnterSkillModeOfActiveSkill();
		void EnterSkillMode(SkillMode mode);
		void Init(ISelection selection);
		void Pop();
		bool IsSkillModusActive();
		void ConfirmIfHoverd();
		void Confirm();
	}
}
