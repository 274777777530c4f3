/*
 * Battle variant of the shared skill view model that also stores a map from entities to their
 * character view models; all skill tracking is inherited.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    using System.Collections.Generic;

    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

    using RENSAREN.Client.Selection;
    using RENSAREN.Client.ViewModels;
    using RENSAREN.Client.Visualization.Agents;

    public class BattleSkillsViewModel : ASkillsViewModel
    {
        /// <summary>
        /// Holds the dictionary passed in, so later changes made by its owner are visible here.
        /// </summary>
        private readonly Dictionary<Entity, ICharacterViewModel> mEntityToViewModelMap;

        public BattleSkillsViewModel(IGenericVisualEntity visualEntity, IActiveEntity activeEntity, Dictionary<Entity, ICharacterViewModel> entityToViewModelMap)
            : base(visualEntity, activeEntity)
        {
            this.mEntityToViewModelMap = entityToViewModelMap;
        }
    }
}
