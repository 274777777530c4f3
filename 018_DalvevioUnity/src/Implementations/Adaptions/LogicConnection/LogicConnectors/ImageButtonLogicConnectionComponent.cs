/*
 * Adapts an NGUI image button on the same GameObject to the logic-side image button interface.
 * Awake builds a text wrapper and a sprite wrapper named "Background" over the GameObject and
 * caches its UIImageButton, and the other members read those, so none of them may be used before
 * Awake has run. Enable and Disable switch the text, the background and the button's isEnabled
 * together. The three sprite-name properties pass straight through to the button's state sprites,
 * and Size resizes the attached box collider.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
    using Interfaces.LogicConnection.LogicConnectors;
    using Interfaces.LogicConnection.LogicConnectors.ContentComponents;
    using UnityEngine;

    [AddComponentMenu("NGUI/ToLogic/Image Button Connector")]
    public class ImageButtonLogicConnectionComponent : AnLogicConnectionComponent, IImageButtonLogicConnectionComponent
    {
        /// <summary>
        /// Serialized so the private reference is saved with the scene or prefab and can be edited
        /// in the inspector.
        /// </summary>
        [SerializeField]
        string mLocalizationString;

        protected override void Awake()
        {
            base.Awake();
            Text = new TextComponent(GameObject);
            // If the GameObject has no UIImageButton this stays null, and Enable, Disable and the
            // sprite properties then throw.
            UIImageButton = GameObject.GetComponent<UIImageButton>();
            BackgroundComponent = new SpriteComponent(GameObject, "Background");
        }
        UIImageButton UIImageButton { get; set; }
        #region implemented abstract members of AnLogicConnectionComponent

        public override string TemplateName
        {
            get
            {
                return "ImageButton";
            }
        }

        /// <summary>
        /// Text, background and the button's isEnabled flag are switched together, mirroring Enable
        /// below.
        /// </summary>
        protected override void Disable()
        {
            Text.Disable ();
            BackgroundComponent.Disable ();
            UIImageButton.isEnabled = false;
        }

        protected override void Enable()
        {
            Text.Enable ();
            BackgroundComponent.Enable ();
            UIImageButton.isEnabled = true;
        }

        #endregion
        #region IImageButtonLogicConnectionComponent implementation

        public IContentComponent<string> Text { get; private set; }

        #endregion

        #region IImageButtonLogicConnectionComponent implementation

        public IColoredContentComponent<string> BackgroundComponent { get; private set; }

        #endregion

        #region IImageButtonLogicConnectionComponent implementation

        /// <summary>
        /// Background, BackgroundHover and BackgroundPressed hold sprite names that are read and
        /// written on the button itself, with nothing stored here.
        /// </summary>
        public string Background
        {
            get
            {
                return UIImageButton.normalSprite;
            }
            set
            {
                UIImageButton.normalSprite = value;
            }
        }

        #endregion

        #region IImageButtonLogicConnectionComponent implementation

        public string BackgroundHover
        {
            get
            {
                return UIImageButton.hoverSprite;
            }
            set
            {
                UIImageButton.hoverSprite = value;
            }
        }

        #endregion

        #region IImageButtonLogicConnectionComponent implementation

        public string BackgroundPressed
        {
            get
            {
                return UIImageButton.pressedSprite;
            }
            set
            {
                UIImageButton.pressedSprite = value;
            }
        }

        #endregion

        #region IImageButtonLogicConnectionComponent implementation

        public Vector2 Size
        {
            get
            {
                // The getter needs a BoxCollider: for any other collider the cast yields null and
                // the read throws. The depth (z) is dropped from the result.
                Vector3 size = (collider as BoxCollider).size;
                return new Vector2(size.x, size.y);
            }
            set
            {
                BoxCollider col = collider  as BoxCollider;
                if (col != null)
                {
                    // Only x and y change; the collider keeps its old depth.
                    col.size = new Vector3(value.x, value.y, col.size.z);
                    // Mathf.Sign returns 1 for zero, so each axis keeps the side its old center
                    // was on, with zero counted as positive.
                    float signX = Mathf.Sign(col.center.x);
                    float signY = Mathf.Sign(col.center.y);
                    float signZ = Mathf.Sign(col.center.z);
                    // Each center coordinate is half the new size, so the box keeps one face at
                    // the local origin and grows away from it. Example: center (-10, 5, 0) with
                    // new size (40, 20) and depth 1 gives center (-20, 10, 0.5).
                    col.center = new Vector3((col.size.x / 2) * signX, (col.size.y / 2) * signY, (col.size.z / 2) * signZ);
                }
                else
                {
                    // Nothing is thrown and the size is left as it was.
                    Debug.LogError("Button doesn't have a box collider. Setting size is not possible! Think about implementation");
                }
            }
        }

        #endregion

        #region ILocalizedConnectorComponent implementation

        /// <summary>
        /// Has no body, so assigning LocalizationReference only stores the string.
        /// </summary>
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

        #endregion
    }
}
