/*
 * Defines the contract for a dynamic window scene that exposes exactly one anchor and one
 * ship-aether tutorial arrow panel, so callers reach both without depending on the implementing
 * class.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherPanel;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowShipAetherScene
{
    public interface ITutorialArrowShowShipAetherScene : IDynamicWindowScene
    {
        #region Anchors

        IAnchorWrapper Anchor_TutorialArrowShell010 { get; }

        #endregion

        #region Panels

        ITutorialArrowShowShipAetherPanel TutorialArrowShowShipAetherPanel { get; }

        #endregion
    }
}
