/*
 * Wraps a CharacterStatEntryPanelView as an ACharacterStatusPanel. The constructor creates the
 * view and hands its game object to the base Init. The overridden properties read through to the
 * view, and Dispose destroys the view's game object.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Client.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterPerkPanel : ACharacterStatusPanel
    {
        private CharacterStatEntryPanelView mView;

        public CharacterPerkPanel()
        {
            mView = new CharacterStatEntryPanelView();
            Init(mView.gameObject);
        }

        public override Image Icon { get { return mView.Icon; } }
        public override GameObject GameObject { get { return mView.gameObject;} }
        public override ITextMeshProUGUIAccess Name { get { return mView.Name; } }
        public override UIEventHandlers EventHandlers { get { return mView.UIEventHandlers; } }

        public override void Dispose()
        {
            if (mView != null)
            {
                Object.Destroy(mView.gameObject);
                // With the field cleared, a repeated Dispose is skipped by the null check.
                mView = null;
            }
        }
    }
}
