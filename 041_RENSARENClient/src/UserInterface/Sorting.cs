/*
 * Compares content view models by shop order and breaks ties by ordinal name comparison.
 */
using System;

using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface
{
    public class Sorting
    {
        public static int ShopData<T>(T x, T y) where T : IContentViewModel
        {
            // Items without ShopData get int.MaxValue, so they sort after items that have an
            // order.
            var orderX = x.ShopData != null ? x.ShopData.Order : int.MaxValue;
            var orderY = y.ShopData != null ? y.ShopData.Order : int.MaxValue;

            int delta = orderX - orderY;

            // A delta of 0, for example when neither item has ShopData, falls back to comparing
            // names ordinally.
            return delta != 0 ? delta : String.Compare(x.Name, y.Name, StringComparison.Ordinal);
        }
    }
}
