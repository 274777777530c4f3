/*
 * Adds tooltip and highlight behaviour to a base-stat game object that it is given but does not
 * create or destroy. The object's Image, if it has one, serves as the highlight. It is made
 * transparent at start and on DeSelect. It takes the default color on Select, and on pointer enter
 * only while the inventory is open. Select asks the inventory manager to clear all stat selections
 * before it highlights and selects this object in the event system. IsSelected compares against
 * the event system's current selection. Dispose leaves the object and the registered handlers as
 * they are.
 */
using Dalvevio.Unity.UnityUI;
using UnityEngine.EventSystems;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterBaseStatUiController : INavigableInventoryObject
    {
        private readonly ICharacterBaseStatViewModel mViewModel;
        private readonly UIEventHandlers mHandlers;
        private readonly GameObject mGameObject;
        private readonly IInventoryUiManager mUiManager;
        private readonly Image mHighlight;

        public CharacterBaseStatUiController(ICharacterBaseStatViewModel viewModel, GameObject gameObject, UIEventHandlers handlers, IInventoryUiManager uiManager)
        {
            mViewModel = viewModel;
            mHandlers = handlers;
            mGameObject = gameObject;
            mUiManager = uiManager;
            // GetComponent gives null when the object has no Image, and every highlight change
            // below checks for that.
            mHighlight = mGameObject.GetComponent<Image>();
            // Register event handlers
            mHandlers.OnPointerEnterEvent += ShowTooltip;
            mHandlers.OnPointerExitEvent += HideTooltip;
            
            if (mHighlight != null)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.Transparent);
            }
        }

        private void ShowTooltip(PointerEventData eventData)
        {
            // While the inventory is closed, hovering neither highlights the stat nor shows a
            // tooltip.
            if(mUiManager != null && mUiManager.IsInventoryOpen())
            {
                if(mHighlight != null)
                {
                    mHighlight.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                }
                mUiManager.DisplayToolTip(this);
            }
        }

        private void HideTooltip(PointerEventData eventData)
        {
            // Pointer exit clears the highlight even after Select, but leaves the event system's
            // selected element unchanged.
            DeSelect();
            mUiManager.DisplayToolTip(null);
        }
        
        
        public INavigableViewModel ViewModel { get { return mViewModel; } }
        public void Select()
        {
            // Clearing all stat selections comes before this stat is highlighted, so this stat
            // keeps its own highlight.
            mUiManager.ClearAllStatSelections();
            if (mGameObject != null)
            {
                
                if (mHighlight != null)
                {
                    mHighlight.color = ColorManager.Get(ColorManager.Scheme.DefaultColor);
                }
                UnityEventSystem.Instance.SetSelectedUIElement(mGameObject);
            }
        }

        public bool IsSelected()
        {
            return UnityEventSystem.Instance.CurrentSelectedUIElement == mGameObject;
        }

        public void DeSelect()
        {
            if (mHighlight != null)
            {
                mHighlight.color = ColorManager.Get(ColorManager.Scheme.Transparent);
            }
        }

        public void Dispose()
        {
            
        }
    }
}
