/*
 * Builds a read-only display model for one affliction on an entity. The constructor copies the
 * current state's icon, name, description and modification text, along with the affliction's color
 * and its stage within the list of states. Update does nothing, so a changed affliction needs a
 * new instance.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class AfflictionViewModel : IAfflictionViewModel
    {
        private DescriptiveStateDefinition mCurrentState;

        public AfflictionViewModel(Entity entity, AfflictionStateComponent affliction)
        {
            isBad = affliction.IsBad;

            Entity = entity;
            IconPath = affliction.CurrentState.IconPath;
            IsVisibleInUi = affliction.VisibleInUI;

            // Stage is computed only for afflictions with more than one state. A single-state
            // affliction keeps Stage at 0, so the permanent check below never hides it.
            if (affliction.States.Count > 1)
            {
                // The zero-based position of the current state in States becomes a one-based
                // stage, so the third of four states gives Stage 3.
                var index = affliction.States.FindIndex(p => p.Id == affliction.CurrentState.Id);
                if (index >= -1)
                {
                    Stage = index + 1; // Starting States at 1 for human-friendly-readable stage
                }
            }

            // A permanent affliction at its first stage is hidden even when the component marks it
            // visible.
            if (affliction.IsPermanent && Stage == 1)
            {
                IsVisibleInUi = false;
            }


            NumberOfStates = affliction.States.Count;

            ItemName = affliction.CurrentState.Name;
            // Only a DescriptiveStateDefinition carries a description and modification text. For
            // any other state type, Description, ModificationText and CurrentState stay null.
            mCurrentState = affliction.CurrentState as DescriptiveStateDefinition;
            if (mCurrentState != null)
            {
                Description = mCurrentState.Description;
                ModificationText = mCurrentState.ModificationTextComponents;
            }

            Color = ColorManager.Get(ColorManager.Scheme.Afflictions);
        }

        public bool IsVisibleInUi { get; }
        public int Stage { get; }
        public int NumberOfStates { get; }
        public Entity Entity { get; }
        public DescriptiveStateDefinition CurrentState
        {
            get { return mCurrentState; }
        }

        public IEnumerable<ModificationTextComponent> ModificationText { get; private set; }

        public string IconPath { get; }
        public string Description { get; }
        public Color Color { get; private set; }

        public bool isBad { get; }

        /// <summary>
        /// Shows the translated stage label, a space and the number, so the second state ends in "
        /// 2".
        /// </summary>
        public string ItemNameSuffix
        {
            get { return RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("ItemInfo.Stats.Stage") + " " + Stage; }
        }

        public string ItemName { get; }
        public bool IsTwoSlotItem { get; }
        public void Update()
        {
        }
    }
}
