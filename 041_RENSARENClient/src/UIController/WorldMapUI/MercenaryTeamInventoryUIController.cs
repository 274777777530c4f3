/*
 * Shows a team's shared stash with the generic inventory UI. Its UI layer is the layer that holds
 * the inventory anchor, which it looks up when the base is built. After the base Setup it gives
 * the panel a translated stash title. It keeps the panel's close button hidden in Setup and again
 * after every Show.
 */
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using LocalizationManager=RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using UnityEngine;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class MercenaryTeamInventoryUIController : GenericInventoryUIController
    {
        /// <summary>Setup this controller for usage.</summary>
        public MercenaryTeamInventoryUIController(RectTransform inventoryAnchor, IInventoryVisualEntity visualEntity, IInventoryUiManager inventoryUiManager, IGameworldInstance gameworldInstance, IVisualEntityRegistry registry, IInputManager inputManager)
            : base(inventoryAnchor, inventoryUiManager, inventoryUiManager.UiManager.GetLayerOfObject(inventoryAnchor.gameObject), visualEntity, gameworldInstance, registry, inputManager)
        {
        }

        public override void Setup()
        {
            base.Setup();
            mView.CloseButton.gameObject.SetActive(false);
            mView.GenericInventoryTitle.Text = LocalizationManager.Translate("Inventory.GlobalStash");
        }

        public override void Show(bool active)
        {
            base.Show(active);
            // Hidden again after each base Show. The null-conditional lets Show run even when
            // mView is not set.
            mView?.CloseButton.gameObject.SetActive(false);
        }
    }
}
