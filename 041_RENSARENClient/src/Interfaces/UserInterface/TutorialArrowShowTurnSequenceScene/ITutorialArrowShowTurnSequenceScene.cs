/*
 * Declares a dynamic window scene contract with one anchor and one turn-sequence tutorial arrow
 * panel; the implementing scene logic attaches this panel to this anchor when it is constructed.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequencePanel;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowShowTurnSequenceScene
{
    public interface ITutorialArrowShowTurnSequenceScene : IDynamicWindowScene
    {
        #region Anchors

        IAnchorWrapper Anchor_TutorialArrowShowTurnSequence0 { get; }

        #endregion

        #region Panels

        ITutorialArrowShowTurnSequencePanel TutorialArrowShowTurnSequencePanel { get; }

        #endregion
    }
}
