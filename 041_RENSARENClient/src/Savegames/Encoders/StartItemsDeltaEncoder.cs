/*
 * Saves and restores the StartItems list of a StartItemsComponent as an array of objects, each
 * holding an integer Id and Amount, and leaves every other field to the default component encoder.
 * On save, Diff writes the whole list without consulting the template, so no per-item delta is
 * kept. On load, ApplyLoadedMember rebuilds the list in place from the saved entries, in saved
 * order. IsSupportedMember declares the list and StartItem's two int members as handled, so the
 * member checks accept them.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class StartItemsDeltaEncoder : DefaultComponentDeltaEncoder<StartItemsComponent>
    {
        /// <summary>
        /// Diff and ApplyLoadedMember must use the same keys; if either string changes, saves
        /// written with the old key fail to load with a missing-field exception.
        /// </summary>
        private const string STARTITEM_ID_FIELD = "Id";
        private const string STARTITEM_AMOUNT_FIELD = "Amount";

        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, StartItemsComponent instance, StartItemsComponent template, string fieldName, Type valueType, object instanceValue)
        {
            if (fieldName == nameof(StartItemsComponent.StartItems))
            {
                // Every item is stored, including items equal to the template's. An empty list
                // produces an empty array rather than an absent value.
                SavedArray result = valueFactory.CreateArray();
                foreach (StartItem startItem in instance.StartItems)
                {
                    SavedObject savedStartItem = valueFactory.CreateObject();
                    savedStartItem.Store(STARTITEM_ID_FIELD, valueFactory.CreateInt(startItem.Id));
                    savedStartItem.Store(STARTITEM_AMOUNT_FIELD, valueFactory.CreateInt(startItem.Amount));
                    result.Add(savedStartItem);
                }
                return result;
            }
            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(StartItemsComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            if (fieldName == nameof(StartItemsComponent.StartItems))
            {
                LoadedArray loadedStartitems;
                // A value that is not an array counts as corrupt and aborts the whole load instead
                // of being skipped.
                if (!loadedValue.TryCast(out loadedStartitems))
                {
                    throw new LoadGameException($"{nameof(StartItemsDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {nameof(StartItemsComponent.StartItems)} field is not an array");
                }

                // Clearing first makes the loaded array fully replace whatever the list held
                // before, and an empty array leaves it empty. The existing list object is filled
                // in place rather than replaced through setValue.
                instance.StartItems.Clear();
                for (int i = 0; i < loadedStartitems.Count; i++)
                {
                    LoadedObject loadedStartitem;
                    // The index in each message is zero-based, so if the third saved entry is not
                    // an object, the message reads "entry 2".
                    if (!loadedStartitems[i].TryCast(out loadedStartitem))
                    {
                        throw new LoadGameException($"{nameof(StartItemsDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {nameof(StartItemsComponent.StartItems)} entry {i}: not an object");
                    }

                    int id;
                    if (!loadedStartitem.TryGet(STARTITEM_ID_FIELD, out id))
                    {
                        throw new LoadGameException($"{nameof(StartItemsDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {nameof(StartItemsComponent.StartItems)} entry {i}: missing '{STARTITEM_ID_FIELD}'");
                    }
                    int amount;
                    if (!loadedStartitem.TryGet(STARTITEM_AMOUNT_FIELD, out amount))
                    {
                        throw new LoadGameException($"{nameof(StartItemsDeltaEncoder)}.{nameof(ApplyLoadedMember)}: {nameof(StartItemsComponent.StartItems)} entry {i}: missing '{STARTITEM_AMOUNT_FIELD}'");
                    }

                    // No check is made on Id, so two entries with the same Id stay as two separate
                    // items.
                    instance.StartItems.Add(new StartItem(id, amount));
                }
                // This branch returns true for every outcome that does not throw.
                return true;
            }
            // For every other field, the result of the base call is what gets returned.
            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // The list is matched by both name and declared type, so changing StartItems to
            // another collection type stops this match and sends it to the base check.
            if (CheckAllowedMembers<StartItemsComponent>(memberInfo, new AllowedMember(nameof(StartItemsComponent.StartItems), typeof(List<StartItem>))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            // Only Id and Amount are written by hand in Diff. A new StartItem field would need
            // adding both here and to the save and load code before it is kept.
            if (CheckAllowedMembers<StartItem>(memberInfo, new AllowedMember(nameof(StartItem.Id), typeof(int)),
                                               new AllowedMember(nameof(StartItem.Amount), typeof(int))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            return base.IsSupportedMember(templateStorage, memberInfo, memberType);

        }
    }
}
