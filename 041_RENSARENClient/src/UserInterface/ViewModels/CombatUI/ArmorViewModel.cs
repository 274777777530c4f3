/*
 * Exposes a character's head, body and leg slot items, plus the durability and protection of the
 * body item. UpdateArmor walks the slot component, takes the first item of each known slot, and
 * rebinds the body item's armor values through the repository. It clears the old bindings first,
 * so a replaced body item stops feeding values. The constructor runs it once, and later calls come
 * from outside.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.Unity.NGUI.DataBinding;

    using RENSAREN.Client.Mission.State;
    using RENSAREN.Client.ViewModels;
    using RENSAREN.Client.Visualization;
    using RENSAREN.UnityCommons;

    public class ArmorViewModel : AScreenshotModeAware, IArmorViewModel
    {
        /// <summary>
        /// Holds only the body-armor bindings and is emptied at the start of each UpdateArmor call.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        private readonly ObservableVariable<Entity> mBodySlotEntity = new ObservableVariable<Entity>();

        private readonly ObservableInt mCurrentDurability = new ObservableInt();

        private readonly ObservableVariable<Entity> mHeadSlotEntity = new ObservableVariable<Entity>();

        private readonly ObservableBool mIsArmorEquipped = new ObservableBool();

        private readonly ObservableVariable<Entity> mLegSlotEntity = new ObservableVariable<Entity>();

        private readonly ObservableInt mMaxDurability = new ObservableInt();

        private readonly ObservableInt mProtection = new ObservableInt();

        private readonly SlotsComponent mSlotsComponent;

        public ArmorViewModel(IVisualEntity character)
        {
            this.mSlotsComponent = character.Entity.GetComponent<SlotsComponent>();

            this.UpdateArmor();
        }

        public IObservableValue<int> MaxDurability => this.mMaxDurability;

        public IObservableValue<int> CurrentDurability => this.mCurrentDurability;

        public IObservableValue<bool> IsArmorEquipped => this.mIsArmorEquipped;

        public IObservableValue<int> Protection => this.mProtection;

        public IObservableValue<Entity> HeadSlotEntity => this.mHeadSlotEntity;

        public IObservableValue<Entity> BodySlotEntity => this.mBodySlotEntity;

        public IObservableValue<Entity> LegSlotEntity => this.mLegSlotEntity;

        public void Dispose()
        {
            this.mBindingRepository.Dispose();
        }

        /// <summary>
        /// Slots with keys other than head, body and leg are skipped. Initialize at the end
        /// activates the bindings added in this pass.
        /// </summary>
        public void UpdateArmor()
        {
            this.mBindingRepository.Clear();

            foreach (KeyValuePair<int, Slot> pair in this.mSlotsComponent.Slots)
            {
                switch (pair.Key)
                {
                    case GameLogicIDs.SlotIdentifiers.Head:
                        // An empty slot yields null.
                        this.mHeadSlotEntity.Value = pair.Value.Items.FirstOrDefault();
                        break;
                    case GameLogicIDs.SlotIdentifiers.Body:
                        this.mBodySlotEntity.Value = pair.Value.Items.FirstOrDefault();

                        if (this.mBodySlotEntity.Value != null)
                        {
                            ArmorVisualStateComponent visualState;

                            // If the body item lacks an armor visual state, it still counts as
                            // equipped below, but the three numbers are not rebound.
                            if (this.mBodySlotEntity.Value.TryGetComponent(out visualState))
                            {
                                this.mBindingRepository.Bind(visualState.MaxDurability, value => { this.mMaxDurability.Value = value; });
                                this.mBindingRepository.Bind(visualState.CurrentDurability, value => { this.mCurrentDurability.Value = value; });
                                this.mBindingRepository.Bind(visualState.Protection, value => { this.mProtection.Value = value; });
                            }

                            this.mIsArmorEquipped.Value = true;
                        }
                        else
                        {
                            // With no body item, all three armor numbers reset to 0.
                            this.mMaxDurability.Value = 0;
                            this.mCurrentDurability.Value = 0;
                            this.mProtection.Value = 0;
                            this.mIsArmorEquipped.Value = false;
                        }

                        break;
                    case GameLogicIDs.SlotIdentifiers.Leg:
                        this.mLegSlotEntity.Value = pair.Value.Items.FirstOrDefault();
                        break;
                }
            }

            this.mBindingRepository.Initialize();
        }
    }
}
