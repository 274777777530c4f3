/*
 * Connects an NGUI UIToggle on the same GameObject to a logic-side checkbox. Awake finds the
 * toggle, subscribes to its change event, and wraps three parts as content components: the label,
 * the toggle's active sprite and a child named Background. Toggle changes flow through Value,
 * which mirrors the state back to the toggle and tells the logic connector only when the value
 * actually differs. Enable and Disable do nothing if no toggle was found.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    public abstract class AnCheckBoxConnectionComponent : AnLogicConnectionComponent, Interfaces.LogicConnection.LogicConnectors.IBaseCheckBoxLogicConnectionComponent
    {
        private UIToggle mUICheckbox;
        private bool mValue;

        /// <summary>
        /// Serialized by Unity despite being private, so a localization reference set on the
        /// component persists with the scene.
        /// </summary>
        [SerializeField]
        private string mLocalizationString;

        private ALogicCheckbox LogicConnector
        {
            get
            {
                return base.LogicConnector as ALogicCheckbox;
            }
        }

        private void OnActivate()
        {
            // Toggle changes are ignored while the component is disabled, so the logic side sees
            // none of them.
            if ( !IsEnabled ) return;
            Value = mUICheckbox.isChecked;
        }

        protected override void Awake()
        {
            base.Awake();
            mUICheckbox = gameObject.GetComponent<UIToggle>();
            if ( mUICheckbox == null )
            {
                Debug.LogWarning( "Tried to retrieve UIToggle component in '" + GameObject.name + "', but failed." );
                // Returning here leaves Text, Checkmark and Background null; Disable and Enable
                // check the toggle first, so they never touch those null parts.
                return;
            }
            EventDelegate.Add( mUICheckbox.onChange, OnActivate );

            Text = new TextComponent( GameObject );
            Checkmark = new SpriteComponent( mUICheckbox.activeSprite );
            Background = new SpriteComponent( GameObject, "Background" );

        }

        public bool Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // Holds the old value, and the logic connector is notified only if it differs. For
                // example, going from false to true notifies once, and setting true again does
                // not.
                var hasChanged = mValue;
                mValue = value;
                mUICheckbox.isChecked = mValue;
                if ( LogicConnector != null && hasChanged != value ) LogicConnector.InvokeOnValueChanged( mValue );
            }
        }

        protected override void Disable()
        {
            if ( mUICheckbox == null ) return;
            mUICheckbox.enabled = false;
            Text.Disable();
            Checkmark.Disable();
            Background.Disable();
        }

        protected override void Enable()
        {
            if ( mUICheckbox == null ) return;
            Text.Enable();
            Checkmark.Enable();
            Background.Enable();
            mUICheckbox.enabled = true;
        }

        public IContentComponent<string> Text { get; private set; }

        public IColoredContentComponent<string> Checkmark { get; private set; }

        public IColoredContentComponent<string> Background { get; private set; }

        public void InitializeFromLocalization()
        {
        }

        public string LocalizationReference
        {
            get
            {
                return mLocalizationString;
            }
            set
            {
                mLocalizationString = value;
                InitializeFromLocalization();
            }
        }
    }
}
