using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopMenuBackgroundPanel
{
    public partial interface IShopMenuBackgroundPanel : IUserInterfaceBase, IValidProvider
    {
        // SetData(updateDispatcher) is declared in the generated part.
    }
}
