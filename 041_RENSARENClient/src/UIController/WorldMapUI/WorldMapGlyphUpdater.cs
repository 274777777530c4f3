/*
 * Keeps the world-map glyph bar's label for the resting-target confirm action equal to the name of
 * the selected entity's active skill. The constructor subscribes to changes of the active entity,
 * the active skill and the mouse-position skill result, and Dispose must be called to remove those
 * handlers. Every handler runs one update routine, and only the skill-change handler skips the
 * result check.
 */
using System;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapGlyphUpdater : IDisposable
    {
        private readonly GlyphBarUiController mGlyphBar;
        private readonly ISelection mSelection;

        public WorldMapGlyphUpdater(ISelection selection, GlyphBarUiController controller)
        {
            mSelection = selection;
            mGlyphBar = controller;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += OnSkillResultChanged;
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            UpdateGlyphLocalizationFromActiveSkill(RewiredConsts.Action.RestingTargetSelection_Confirm3);
        }

        private void OnSkillResultChanged(object sender, EventArgs e)
        {
            UpdateGlyphLocalizationFromActiveSkill(RewiredConsts.Action.RestingTargetSelection_Confirm3);
        }

        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            // On a skill change the label updates even before any mouse-position result exists.
            UpdateGlyphLocalizationFromActiveSkill(RewiredConsts.Action.RestingTargetSelection_Confirm3, false);
        }

        public void Dispose()
        {
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= OnSkillResultChanged;
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
        }

        /// <summary>
        /// Does nothing when no skill is active. When checkResult is true, it also does nothing
        /// until the last mouse-position evaluator result is non-null.
        /// </summary>
        private void UpdateGlyphLocalizationFromActiveSkill(int gameActionId, bool checkResult = true)
        {
            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
            {
                return;
            }

            var restingLastResult = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            if (checkResult && restingLastResult == null)
            {
                return;
            }

            mGlyphBar.UpdateGlyphLocalization(gameActionId, mSelection.ActiveEntity.ActiveSkill.Skill.Name);
        }
    }
}
