using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.ShopCategoryButtonPanel
{
    public partial interface IShopCategoryButtonPanel : IUserInterfaceBase, IValidProvider
    {
        // ToggleButton and SetData(icon, updateDispatcher) are declared in the generated part.
    }
}
