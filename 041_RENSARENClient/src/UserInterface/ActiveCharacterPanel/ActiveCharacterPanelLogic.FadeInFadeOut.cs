using RENSAREN.Client.UserInterface.Animations;
using Element = RENSAREN.Client.UserInterface.Utilities.Element;

namespace RENSAREN.Client.UserInterface.ActiveCharacterPanel
{
    public partial class ActiveCharacterPanelLogic
    {
        /// <summary>
        /// The panel follows mIsPanelVisible: it is switched on and then fades in, or fades out and
        /// is then switched off, each in TRANSITION_TIME.
        /// </summary>
        private void BindFadeInFadeOut()
        {
            mAnimations.TriggerOn(mIsPanelVisible, visible => visible)
                .Do(() => ActiveCharacterPanel.Visible = true)
                .Linear(Element.Alpha(ActiveCharacterPanel), 0f, 1f, TRANSITION_TIME);
            mAnimations.TriggerOn(mIsPanelVisible, visible => !visible)
                .Linear(Element.Alpha(ActiveCharacterPanel), 1f, 0f, TRANSITION_TIME)
                .Do(() => ActiveCharacterPanel.Visible = false);
        }
    }
}
