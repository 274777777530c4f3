using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopCategoryButtonPanel
{
    public interface IShopCategoryButtonPanel : IUserInterfaceBase, IValidProvider
    {
        /// <summary>
        /// Checkbox so that categories can show a selected state.
        /// </summary>
        ILogicCheckbox ToggleButton { get; }

        /// <summary>
        /// icon names the sprite or texture to show.
        /// </summary>
        void SetData(string icon, IUpdateDispatcher updateDispatcher);
    }
}
