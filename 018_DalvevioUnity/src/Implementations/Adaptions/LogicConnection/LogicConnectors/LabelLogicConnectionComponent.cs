/*
 * Adapts an NGUI label on the same GameObject to the logic-side label interface through a
 * TextComponent wrapper made in Awake. Color, Enable and Disable all delegate to that wrapper, so
 * they fail if used before Awake. Assigning LocalizationReference stores the string in a
 * serialized field and then calls InitializeFromLocalization, whose body is empty, so nothing else
 * changes.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
    using Interfaces.LogicConnection.LogicConnectors;
    using Interfaces.LogicConnection.LogicConnectors.ContentComponents;
    using UnityEngine;

    [AddComponentMenu("NGUI/ToLogic/Label Connector")]
    public class LabelLogicConnectionComponent : AnLogicConnectionComponent, ILabelLogicConnectionComponent
    {
        [SerializeField]
        string mLocalizationString;

        protected override void Awake()
        {
            base.Awake();
            Text = new TextComponent(GameObject);
        }
        #region ILabelLogicConnectionComponent implementation

        /// <summary>
        /// Has no storage of its own; it reads and writes the wrapper's color.
        /// </summary>
        public Color Color
        {
            get
            {
                return Text.Color;
            }
            set
            {
                Text.Color = value;
            }
        }

        #endregion

        #region implemented abstract members of AnLogicConnectionComponent

        public override string TemplateName
        {
            get
            {
                return "Label";
            }
        }

        /// <summary>
        /// Disable and Enable only switch the text wrapper, the single part this connector holds.
        /// </summary>
        protected override void Disable()
        {
            Text.Disable();
        }

        protected override void Enable()
        {
            Text.Enable();
        }

        #endregion

        #region ILabelLogicConnectionComponent implementation

        public IContentComponent<string> Text { get; private set; }

        #endregion

        #region ILocalizedConnectorComponent implementation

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
