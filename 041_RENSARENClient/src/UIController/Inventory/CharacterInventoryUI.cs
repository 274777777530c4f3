/*
 * Puts together one character's inventory screen from a paperdoll controller and a character
 * inventory controller, which share a single new CharacterPanelView. The constructor builds the
 * paperdoll controller first, then the inventory controller on the same view, and then names the
 * resulting game object. Later calls mostly forward to the inventory controller or to the
 * inventory manager. The showCloseButton flag given at construction limits
 * SetCloseButtonVisibility. Dispose releases both controllers in the order they were created.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;

using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Paperdolls;
using UnityEngine;

namespace RENSAREN.Client.UIController.Inventory
{

    public class CharacterInventoryUI : IDisposable, ICanSelectFirstUiElement
    {
        private readonly PaperdollUIController mPaperdollUIController;
        private readonly CharacterInventoryUiController mCharacterInventoryController;
        private readonly IInventoryUiManager mInventoryUiManager;
        private readonly bool mShowCloseButton;


        public CharacterInventoryUI(string gameObjectName, IPrivivioUILayer layer, IInventoryVisualEntity visualEntity, GameObject inventoryLayout, ISelection selection, IGameworldInstance gameworldInstance, IPaperdollManager paperdollManager, IInventoryUiManager inventoryManager, IInputManager inputManager, IBattleAudioManager audioManager, bool isResting, bool showCloseButton)
        {
            mInventoryUiManager = inventoryManager;
            var view = new CharacterPanelView();
            // The visual entity factory comes from the selection's visualization manager.
            mPaperdollUIController = new PaperdollUIController(paperdollManager, inputManager, selection, selection.VisualizationManager.VisualEntityFactory, view, visualEntity);
            
            mCharacterInventoryController = new CharacterInventoryUiController(view, inventoryLayout, inventoryManager, layer, selection, visualEntity, gameworldInstance, inputManager, audioManager, true, isResting, showCloseButton);
            
            mCharacterInventoryController.SetGameObjectName(gameObjectName);
            mShowCloseButton = showCloseButton;
        }

        /// <summary>
        /// Selection starts from the inventory controller, not from the paperdoll.
        /// </summary>
        public void SelectFirstSelectableUIElement()
        {
            mInventoryUiManager.SelectFirstSelectableUIElement(mCharacterInventoryController);
        }

        public void Dispose()
        {
            mPaperdollUIController.Dispose();
            mCharacterInventoryController.Dispose();
        }

        /// <summary>
        /// Example: when built with showCloseButton false, SetCloseButtonVisibility(true) still
        /// hides the button. When built with true, the argument passes through unchanged.
        /// </summary>
        public void SetCloseButtonVisibility(bool visible)
        {
            if (!mShowCloseButton)
            {
                visible = false;
            }
            mCharacterInventoryController.SetCloseButtonVisibility(visible);
        }

        public void HideCharacterInfo()
        {
            mCharacterInventoryController.HideCharacterInfo();
        }

        public void MoveToBack()
        {
            // Sibling index 0 makes this panel its parent's first child, which Unity UI draws
            // first, so the other siblings are drawn over it.
            mCharacterInventoryController.GameObject.transform.SetSiblingIndex(0);
        }
    }
}
