/*
 * Two pieces for a character base stat tooltip. BaseStatDetail writes the translated description
 * as one text row under the panel's first anchor, and the base page tracks that row for disposal.
 * BaseStatMain only stores the panel, view model, gameworld instance and selection it is given,
 * and its Dispose releases nothing.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class BaseStatDetail : AnItemDetailsPage
    {
        private readonly ICharacterBaseStatViewModel mViewModel;
        private readonly ItemInfoPanelView mView;

        public BaseStatDetail(ItemInfoPanelView view, ICharacterBaseStatViewModel viewModel)
        {
            mViewModel = viewModel;
            mView = view;

            Setup();
        }

        /// <summary>
        /// Runs once from the constructor. The description is read at that moment and is not
        /// refreshed later.
        /// </summary>
        private void Setup()
        {
            CreateText(mView.AnchorStat_01, mViewModel.Description);
        }
    }

    public class BaseStatMain : IDisposable
    {
        private readonly ICharacterBaseStatViewModel mViewModel;
        private IGameworldInstance mGameworldInstance;
        ISelection mSelection;
        private ItemInfoPanelView mView;

        public BaseStatMain(ItemInfoPanelView view, ICharacterBaseStatViewModel viewModel, IGameworldInstance instance, ISelection selection)
        {
            mView = view;
            mViewModel = viewModel;
            mGameworldInstance = instance;
            mSelection = selection;
        }

        public void Dispose()
        {
        }
    }
}
