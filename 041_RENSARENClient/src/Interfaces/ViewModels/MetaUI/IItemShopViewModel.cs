/*
 * Shop model exposing its items as a promise of an enumerable of shop item view models.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.ServerClientCommons.Interfaces;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    public interface IItemShopViewModel
    {
       IPromise<IEnumerable<IShopItemViewModel>> Items { get; }
    }
}
