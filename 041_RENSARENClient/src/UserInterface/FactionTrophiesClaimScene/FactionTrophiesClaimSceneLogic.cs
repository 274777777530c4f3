using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.GameLogic;
namespace RENSAREN.Client.UserInterface.FactionTrophiesClaimScene {
    /// <summary>
    /// This file contains custom logic code.
    /// </summary>
    public partial class FactionTrophiesClaimSceneLogic : ABaseUserInterfaceScene, RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene.IFactionTrophiesClaimScene {
        /// <summary>
        /// Stays null until something assigns it; Dispose checks for null before releasing it.
        /// </summary>
        private RENSAREN.Client.Interfaces.UserInterface.IUserHistoryEntry mUserInputAction;
    }
}
