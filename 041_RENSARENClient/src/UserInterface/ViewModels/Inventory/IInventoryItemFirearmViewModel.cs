/*
 * Declares what a firearm's detail view binds to: caliber name and icon path, a description, six
 * observable current combat stats and six template stats held as plain floats, the upgrade slots
 * and a range falloff component. Each Current member has a Template member for the same stat
 * (magazine size, aim bonus, reliability, maximum and minimum damage, penetration), so a view can
 * show the current value next to the template value.
 */
#region Using Directives

using System.Collections.Generic;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.UserInterface.ViewModels.Common;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryItemFirearmViewModel : INavigableViewModel
    {
        string CaliberName { get; }
        string CaliberIconPath { get; }
        string Description { get; }

        IObservableValue<float> CurrentMagazineSize { get; }
        IObservableValue<float> CurrentAimBonus { get; }
        IObservableValue<float> CurrentReliability { get; }
        IObservableValue<float> CurrentMaxDamage { get; }
        IObservableValue<float> CurrentMinDamage { get; }
        IObservableValue<float> CurrentPenetration { get; }

        float TemplateMagazineSize { get; }
        float TemplateAimBonus { get; }
        float TemplateReliability { get; }
        float TemplateMaxDamage { get; }
        float TemplateMinDamage { get; }
        float TemplatePenetration { get; }

        List<EquipmentSlot> UpgradeSlots { get; }

        WeaponRangeFalloffComponent WeaponRange { get; }
    }
}
