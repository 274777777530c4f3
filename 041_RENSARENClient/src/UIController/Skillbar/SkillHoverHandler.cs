/*
 * Previews a skill while the pointer hovers over it. On mouse over it remembers the active
 * entity's current skill and target mode, then selects the hovered skill with its target mode. On
 * mouse out or click it restores the remembered pair. A definition with SetActiveSkillOnMouseOver
 * off records nothing, so the restore has no effect.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UIController.Skillbar
{
    public class SkillHoverHandler : IMouseHandler
    {
        public SkillHoverHandler(SkillDefinition definition, ISelection selection)
        {
            mDefinition = definition;
            mSelection = selection;
        }

        public void OnMouseOver()
        {
            if (!mDefinition.SetActiveSkillOnMouseOver)
                return;

            mPreviousSelectedSkill = mSelection.ActiveEntity.ActiveSkill.Skill;
            mPreviousTargetMode = mSelection.TargetMode.Value;
            SetSkillAndTargetMode(mDefinition);
        }

        private void TrySetFromPreviousSkill()
        {
            // The target mode is restored before the old skill is reselected. When no skill was
            // remembered nothing changes, and clearing the field makes a repeated call do nothing.
            if (mPreviousSelectedSkill != null)
            {
                mSelection.SetTargetMode(mPreviousTargetMode);
                mSelection.SelectSkill(mPreviousSelectedSkill.Id);
            }
            mPreviousSelectedSkill = null;
        }

        public void OnClick()
        {
            TrySetFromPreviousSkill();
        }

        private void SetSkillAndTargetMode(SkillDefinition skill)
        {
            Targets.SetTargetModeFromSkillTargetMode(skill, mSelection);
            mSelection.SelectSkill(skill.Id);
        }

        public void OnMouseOut()
        {
            TrySetFromPreviousSkill();
        }

        private SkillDefinition mDefinition;
        private SkillDefinition mPreviousSelectedSkill;
        private TargetMode mPreviousTargetMode;
        private ISelection mSelection;
    }
}
