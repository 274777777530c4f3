/*
 * Shows an entity stats panel for whatever the battle view model reports as hovered. Setup binds
 * to the hovered visual entities collection, and each add or remove rebuilds the panel from
 * scratch. The panel is hidden first, then shown for the first hovered entity that has a character
 * view model, or else for the entities of all hovered items. The panel is created hidden and is
 * disposed before the base class.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.UIController.StateMachine;
using UnityEngine;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.UIController.BattleUI
{
    [IgnoreForCoverage]
    public class BattleEntityStatsUiController : AnUIController
    {
        private readonly IBattleViewModel mBattleViewModel;

        private readonly EntityStatsPanelController mEntityStatsPanel;

        public BattleEntityStatsUiController(RectTransform parent, RectTransform infoRoot, IBattleViewModel battleViewModel, IChanceForSuccessData chanceForSuccessData, ISelection selection, IVisualEntityRegistry visualEntityRegistry)
            : base(null)
        {
            mBattleViewModel = battleViewModel;
            mEntityStatsPanel = new EntityStatsPanelController(infoRoot, parent, chanceForSuccessData, selection, visualEntityRegistry);
            // Starts hidden so nothing shows until the first hover change reaches Update.
            mEntityStatsPanel.SetVisible(false);
        }

        public override void Dispose()
        {
            mEntityStatsPanel.Dispose();
            base.Dispose();
        }

        public override void Setup()
        {
            base.Setup();
            // Both callbacks ignore their argument and re-read the whole collection, so the result
            // never depends on which entity was added or removed.
            BindingRepository.BindHierarchical(mBattleViewModel.HoveredVisualEntities, OnHoveredAdded, OnHoveredRemoved);
            BindingRepository.Initialize();
        }

        private void OnHoveredRemoved(IVisualEntity hoveredEntity)
        {
            Update();
        }

        private void OnHoveredAdded(IVisualEntity hoveredEntity, Dalvevio.Unity.NGUI.DataBinding.BindingRepository bindingRepository)
        {
            Update();
        }

        private void Update()
        {
            // Hiding first means an empty hover set leaves the panel hidden, because neither
            // branch below runs.
            mEntityStatsPanel.SetVisible(false);

            // A character view model takes priority: with one character and two props hovered,
            // only the character's stats are shown.
            IVisualEntity firstCharacter = mBattleViewModel.HoveredVisualEntities.FirstOrDefault(p => p.CharacterViewModel != null);
            if (firstCharacter != null)
            {
                mEntityStatsPanel.Show(firstCharacter.CharacterViewModel);
            }
            else if (mBattleViewModel.HoveredVisualEntities.Any())
            {
                mEntityStatsPanel.Show(from p in mBattleViewModel.HoveredVisualEntities
                    select p.Entity);
            }
        }
    }
}
