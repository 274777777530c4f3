/*
 * Wraps one status-icon object from the battle UI. The constructor reads the view model's icon
 * path and visibility, loads the sprite, and shows or hides the object. Dispose destroys the
 * view's game object.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity;
using RENSAREN.Client.UserInterface;
using static RENSAREN.Client.UserInterface.SquadPanelView.SquadPanelEntriesView.EntryView;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleCharacterStateUIController
    {
        private readonly StatusIconView mView;

        public BattleCharacterStateUIController(GameObject instance, ICharacterStatusViewModel viewModel)
        {
            mView = new StatusIconView(instance);
            bool visible = false;
            string iconPath = string.Empty;

            iconPath = viewModel.IconPath;
            visible = viewModel.IsVisibleInUi;

            // These values are read only here, and nothing in this class subscribes to later
            // changes of the view model.
            SetIcon(iconPath);
            mView.gameObject.SetActive(visible);
        }

        private void SetIcon(string iconPath)
        {
            var resourceLoader = new LocalResourceLoader();
            // A null or empty path clears the sprite instead of trying to load a resource.
            if (!string.IsNullOrEmpty(iconPath))
            {
                mView.Image.sprite = resourceLoader.LoadResource<Sprite>(iconPath);
            }
            else
            {
                mView.Image.sprite = null;
            }
        }

        public void Dispose()
        {
            // Destroys the view's game object, so the controller must not be used after this.
            UnityEngine.Object.Destroy(mView.gameObject);
        }
    }
}
