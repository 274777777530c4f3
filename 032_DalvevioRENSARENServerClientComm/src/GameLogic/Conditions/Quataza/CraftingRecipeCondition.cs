/*
 * Checks whether the source can supply every item template listed in Items, one unit per list
 * entry. Units come either from the source's own slots or from the inventories returned by
 * GetMercenaryAndGlobalStashInventories. Each evaluation clears the mUsedItems reservation table,
 * then for every entry searches the providers in order and reserves one unit from the matching
 * item entity with the smallest quantity that still has unreserved units. An entry that cannot be
 * covered adds a translated failure detail to the activity parameters. The reservations are
 * appended to the source workspace's RequiredItems only when every entry is covered.
 */
using RENSAREN.Core.Compatibility.Logging;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class CraftingRecipeCondition : ASourceCondition, IBaseCondition
    {
        /// <summary>
        /// Template ids; a repeated id requires one more unit, since each entry reserves exactly
        /// one.
        /// </summary>
        public List<int> Items { get; set; } = new List<int>();
        public bool OnlyUseSourceInventory { get; set; }

        /// <summary>
        /// Reservations keyed by inventory item entity. The table is cleared at the start of each
        /// IsFulfilledBy, so it reflects only the latest evaluation.
        /// </summary>
        readonly Dictionary<Entity, AllocatedItem> mUsedItems = new Dictionary<Entity, AllocatedItem>();

        [UsedImplicitly]
        public CraftingRecipeCondition() { }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            mUsedItems.Clear();

            List<KeyValuePair<Entity, SlotsComponent>> itemProviders;
            if (OnlyUseSourceInventory)
            {
                // Only the source's own SlotsComponent is used; a source without one leaves the
                // list empty, and every entry then fails.
                itemProviders = new List<KeyValuePair<Entity, SlotsComponent>>();
                SlotsComponent minionInventory = context.Source.GetComponent<SlotsComponent>();

                if (minionInventory != null)
                {
                    itemProviders.Add(new KeyValuePair<Entity, SlotsComponent>(context.Source, minionInventory));
                }
            }
            else
            {
                itemProviders = context.Source.GetMercenaryAndGlobalStashInventories(context.EntitySystem);
            }

            bool allFulfilled = true;
            // Every entry is checked even after a failure, so each missing item gets its own
            // failure detail.
            foreach (int item in Items)
            { 
                if (!CheckItem(item, itemProviders))
                {
                    AddFailedCondition(item, context);
                    allFulfilled = false;
                }
            }

            if (allFulfilled)
            {
                // Reservations are published only on full success. A partial match leaves
                // RequiredItems untouched, while mUsedItems keeps the partial reservations until
                // the next call.
                context.SourceWorkspace.RequiredItems.AddMany(mUsedItems.Values);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Providers are tried in list order, and the first one that can reserve a unit wins.
        /// </summary>
        bool CheckItem(int item, List<KeyValuePair<Entity, SlotsComponent>> itemProviders)
        {
            foreach (var itemProvider in itemProviders)
            {
                if (AllocateItem(itemProvider, item))
                {
                    return true;
                }
            }
            return false;
        }

        void AddFailedCondition(int item, ActivityParameters context)
        {
            EntityTemplate template;
            // An unknown template id fails without any detail message.
            if (context.GameworldInstance.StaticData.GameData.EntityDefinitions.TryGetTemplate(item, out template))
            {
                string templateName = LocalizationManager.Translate(template.GetComponent<NameComponent>().Name);
                string message = LocalizationManager.Translate("FailedConditions.CraftingReceiptCondition", templateName);
                context.AddFailedConditionDetail(message);
            }
        }

        /// <summary>
        /// Scans every slot of one provider for items whose template reference equals item, then
        /// reserves one unit from the best candidate.
        /// </summary>
        bool AllocateItem(KeyValuePair<Entity, SlotsComponent> itemProvider, int item)
        {
            Entity minimumEntityFromInventory = null;

            // Tracks the smallest quantity seen so far among the candidates.
            float minimumValue = float.MaxValue;
            foreach (KeyValuePair<int, Slot> slotPair in itemProvider.Value.Slots)
            {
                foreach (Entity itemFromInventory in slotPair.Value.Items)
                {
                    TemplateReferenceComponent templateReference;
                    // Items without a template reference, or referencing another template, are
                    // ignored.
                    if (!itemFromInventory.TryGetComponent(out templateReference) || templateReference.Reference != item)
                    {
                        continue;
                    }

                    // An item without a quantity status value counts as one unit.
                    var value = itemFromInventory.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Quantity, 1);
                    AllocatedItem usedItem;
                    // Skips an item whose units are all reserved already; for example, quantity 2
                    // with Amount 2 is exhausted, while Amount 1 still leaves a unit.
                    if (mUsedItems.TryGetValue(itemFromInventory, out usedItem) && usedItem.Amount >= value)
                    {
                        continue;
                    }

                    // The strict comparison keeps the first of equal-quantity stacks, so with
                    // stacks of 5, 2 and 2 the first stack of 2 is chosen.
                    if (value < minimumValue)
                    {
                        minimumEntityFromInventory = itemFromInventory;
                        minimumValue = value;
                    }
                }
            }

            // No matching item with spare units in this provider.
            if (minimumEntityFromInventory == null)
            {
                return false;
            }

            AllocatedItem entityInInventoryUsage;
            if (mUsedItems.TryGetValue(minimumEntityFromInventory, out entityInInventoryUsage))
            {
                // A later entry for the same template can reserve a further unit from the same
                // stack.
                entityInInventoryUsage.Amount++;
            }
            else
            {
                // The owner recorded is the provider entity, not the source, so stash items keep
                // their own owner.
                entityInInventoryUsage = new AllocatedItem
                {
                    Owner = itemProvider.Key,
                    Item = minimumEntityFromInventory,
                    Amount = 1
                };
                mUsedItems.Add(minimumEntityFromInventory, entityInInventoryUsage);
            }
            return true;
        }
    }
}
