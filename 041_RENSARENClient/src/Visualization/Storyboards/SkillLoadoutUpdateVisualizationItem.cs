/*
 * Refreshes the skills view model of one visual entity by updating its available skills and then
 * its valid skills. The entity system passed in is stored, but Execute reads only the visual
 * entity's view model.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.FloatingTexts;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class SkillLoadoutUpdateVisualizationItem : AVisualizationItem
    {
        private readonly EntitySystem mEntitySystem;
        private readonly IVisualEntity mVisualEntity;

        public SkillLoadoutUpdateVisualizationItem(EntitySystem entitySystem, IVisualEntity visualEntity) {
            mEntitySystem = entitySystem;
            mVisualEntity = visualEntity;
        }

        /// <summary>
        /// Updates the available skills first, then the valid skills.
        /// </summary>
        public override void Execute() {
            mVisualEntity.SkillsViewModel.UpdateAvailableSkills();
            mVisualEntity.SkillsViewModel.UpdateValidSkills();
        }
    }
}
