/*
 * Moves input focus between the resting skill list and the inventory on the world map.
 * SwitchToRestingSkillSelection pushes the skill selection and resting maps as one entry and
 * focuses the first skill. SwitchToInventory pops that entry, focuses the first inventory element
 * and makes the skill toggle group inaccessible.
 */
using System.Collections.Generic;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
    public class RestingSkillUIController : AnWorldMapSkillUiController
    {
        public RestingSkillUIController(WorldMapUIView.MetaSkillPanelView skillsView, IInputManager inputManager, AnInventoryUIScene inventoryUiScene, IWorldMapViewModel worldMapViewModel, IGlyphBarUiController glyphBarUiController, TooltipUiController tooltipUiController) : base(skillsView, inputManager, inventoryUiScene, worldMapViewModel, glyphBarUiController, tooltipUiController)
        {
        }

        public void SwitchToInventory()
        {
            PopInputMap();
            mInventoryUiScene.SelectFirstElement();
            GamepadMakeToggleGroupInaccessive();
        }

        public void SwitchToRestingSkillSelection()
        {
            // The same resting map is pushed for joystick and keyboard, and SwitchToInventory pops
            // them as one entry.
            PushInputMap(
                new KeyValuePair<InputType, InputMap[]>(InputType.All,
                    new[] { WorldMapInputMaps.RestingSkillSelection }),
                new KeyValuePair<InputType, InputMap[]>(InputType.Joystick,
                    new[] { InventoryInputMaps.Resting }),
                new KeyValuePair<InputType, InputMap[]>(InputType.Keyboard,
                    new[] { InventoryInputMaps.Resting }));
            // Runs after the maps are pushed, so gamepad navigation starts inside the skill list.
            GamepadSelectFirstSkill();
        }
    }
}
