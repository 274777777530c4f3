/*
 * Wraps a CharacterAfflictionEntryPanelView as an ACharacterStatusPanel. The constructor creates
 * the view and passes its game object to the base Init, and the overridden properties read through
 * to the view's icon, name and event handlers. SetBlinking turns the view's Blink component on or
 * off, and Dispose destroys the view's game object.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Client.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RENSAREN.Client.UIController.Inventory
{
    public class CharacterAfflictionPanel : ACharacterStatusPanel
    {
        private CharacterAfflictionEntryPanelView mView;

        public CharacterAfflictionPanel()
        {
            mView = new CharacterAfflictionEntryPanelView();
            Init(mView.gameObject);
        }

        public override Image Icon { get { return mView.Icon; } }
        public override GameObject GameObject { get { return mView.gameObject;} }
        public override ITextMeshProUGUIAccess Name { get { return mView.Name; } }
        public override UIEventHandlers EventHandlers { get { return mView.UIEventHandlers; } }

        public void SetBlinking(bool active)
        {
            mView.Blink.enabled = active;
        }
        

        public override void Dispose()
        {
            if (mView != null)
            {
                Object.Destroy(mView.gameObject);
                // Clearing the field makes a repeated Dispose do nothing, and any later read of a
                // view property throws.
                mView = null;
            }
        }
    }
}
