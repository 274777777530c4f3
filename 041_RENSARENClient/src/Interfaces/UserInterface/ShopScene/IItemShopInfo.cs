/*
 * Groups the logic elements of one shop item's price display for callers to drive directly. These
 * are the discount group and label, the price, old price and new price groups with their labels,
 * and the buy button with its scale group.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopScene
{
    public interface IItemShopInfo
    {
        ILogicGameObject DiscountGroup { get; }
        ILogicLabel DiscountLabel { get; }
        ILogicGameObject PriceGroup { get; }
        ILogicGameObject OldPriceGroup { get; }
        ILogicLabel OldPriceLabel { get; }
        ILogicGameObject NewPriceGroup { get; }
        ILogicLabel NewPriceLabel { get; }
        ILogicGameObject BuyButtonScaleGroup { get; }
        ILogicButton BuyButton { get; }
    }
}
