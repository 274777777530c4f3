/*
 * Base for world-map UI states: it keeps the world-map view model and takes its selection once at
 * construction, so derived states can read both through protected fields.
 */
using System;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public abstract class AWorldMapUIState : AUserInterfaceState
    {
        protected readonly ISelection mSelection;
        protected readonly IWorldMapViewModel mViewModel;

        public AWorldMapUIState(IWorldMapViewModel worldMapViewModel, String name) : base(name)
        {
            mViewModel = worldMapViewModel;
            mSelection = worldMapViewModel.Selection;
        }
    }
}
