using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopMenuBackgroundPanel
{
    public interface IShopMenuBackgroundPanel : IUserInterfaceBase, IValidProvider
    {
        /// <summary>
        /// Takes only an update dispatcher.
        /// </summary>
        void SetData(IUpdateDispatcher updateDispatcher);
    }
}
