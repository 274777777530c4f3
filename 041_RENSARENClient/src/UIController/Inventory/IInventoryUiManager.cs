/*
 * Coordinates the inventory UI across participants. It holds the picked, hovered and
 * context-menu-selected items, the drag-and-drop controller and input, a tooltip controller, the
 * registered participant controllers and navigable objects, and a close action. IsTrading,
 * IsLooting, IsBrowsing and HasSecondParticipant describe the current session. GetCounterpart
 * pairs entities, and JumpToPreviousInventory and JumpToNextInventory move between inventories.
 * The manager is disposable, so its owner disposes it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using System;
using System.Collections.Generic;
using UnityEngine;
using InventoryItemContextSkill = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Activity;

namespace RENSAREN.Client.UIController.Inventory
{
	public interface IInventoryUiManager : IDisposable
	{
		IUnityUIManager UiManager { get; }
		
		DragAndDropUiController DragAndDropController { get; }
		SelectedItem PickedItem { get; }
		SelectedItem HoveredItem { get; }
		InventoryInput Input { get; }
		/// <summary>
		/// HoveredSquadPanelEntity is the only property here with a public setter, so any caller
		/// may overwrite it.
		/// </summary>
		Entity HoveredSquadPanelEntity { get; set; }

		SelectedContextMenuSkill SelectedContextMenuSkill { get; }

		/// <summary>
		/// purpose is one of DragAndDrop, SkillExecution or Undefined; alternateIconPath is
		/// optional, and its default is compiled into each call site.
		/// </summary>
		void PickItem(InventoryItemUiController controller, Entity agentEntity, SelectedItemPurpose purpose, string alternateIconPath = "");
		void HoverItem(InventoryItemUiController controller, Entity agentEntity);
		void SelectContextMenuSkill(SelectedItem item, InventoryItemContextSkill itemContextSkill, SkillDefinition skill, ITriggerActivityContext context);
		void ClearHoveredItem();
		void AbortAction();
		void ClearAllStatSelections();
		void DisplayToolTip(INavigableInventoryObject navigable);
		void SetTooltipController(TooltipUiController controller);

		void Reset();

		bool IsTrading();
		bool IsLooting();
		bool IsBrowsing();
		bool MapIsPacified();
		bool HasSecondParticipant();
		bool IsInventoryOpen();

		Entity GetCounterpart(Entity me);

		void RemoveParticipant(Entity entity);
		/// <summary>
		/// AddParticipant pairs an Entity with its IInventoryUiController, while RemoveParticipant
		/// takes only the Entity.
		/// </summary>
		void AddParticipant(Entity entity, IInventoryUiController controller);
		Entity GetPlayerParticipant(ISelection selection);

		IEnumerable<IInventoryUiController> CurrentParticpants { get; }

		void UpdateParticipant(IGenericVisualEntity oldVisualEntity, IGenericVisualEntity newVisualEntity);
		void CreateInput(IGameworldInstance gameworld, ISelection selection, IInputManager inputManager, SplitItemScreenView splitItemScreen);

		void SetInventoryCloseAction(Action closeInventory);

		void CloseInventory();

		void UpdateHoveredItem();
		void SetHoveredItem(INavigableInventoryObject navigable);
		void OnItemDrag(InventoryItemUiController controller);

		void AddNavigable(INavigableInventoryObject navigable);
		void RemoveNavigable(INavigableInventoryObject navigable);
		InventoryItemUiController GetItemUiController(Entity item, Entity owner);
		void JumpToPreviousInventory();
		void JumpToNextInventory();
		void SelectFirstSelectableUIElement(IInventoryUiController inventoryUiController);
	}
}
