/*
 * Declares a weapon's observable current minimum and maximum damage next to plain template values,
 * plus a description.
 */
#region Using Directives

using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.UserInterface.ViewModels.Inventory
{
    public interface IInventoryItemWeaponViewModel
    {
        IObservableValue<float> CurrentMaxDamage { get; }
        IObservableValue<float> CurrentMinDamage { get; }

        float TemplateMaxDamage { get; }
        float TemplateMinDamage { get; }

        string Description { get; }
    }
}
