/*
 * Connects an NGUI UIPopupList on the same GameObject to a logic-side popup menu. Awake wraps the
 * list's items in an ObjectContainerComponent, which empties them and clears the selection. It
 * also wraps the label and a child named SlicedSprite as content components. Most properties read
 * and write the popup list directly; Position is converted through PositionExtensions, and
 * selection changes are forwarded to the logic connector.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using ILogicPopupMenu = Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPopupMenu;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [AddComponentMenu( "NGUI/ToLogic/PopUpMenu Connector" )]
    public class PopUpMenuLogicConnectionComponent : AnLogicConnectionComponent, Interfaces.LogicConnection.LogicConnectors.IPopUpMenuLogicConnectionComponent
    {
        public override string TemplateName
        {
            get
            {
                return "PopUpMenu";
            }
        }

        /// <summary>
        /// Text and SlicedSprite are created in Awake, so calling Enable or Disable before Awake
        /// would hit null references.
        /// </summary>
        protected override void Disable()
        {
            Text.Disable();
            SlicedSprite.Disable();
        }

        protected override void Enable()
        {
            Text.Enable();
            SlicedSprite.Enable();
        }

        private UIPopupList mUIPopUpList;

        protected override void Awake()
        {
            base.Awake();

            mUIPopUpList = GameObject.GetComponent<UIPopupList>();

            // The container owns the popup's item list from here on: keys set through Elements
            // become the visible entries.
            Elements = new ObjectContainerComponent<object>( mUIPopUpList );
            Text = new TextComponent( GameObject );
            // Looks for a child named SlicedSprite; if it is missing, SpriteComponent logs an
            // error and wraps nothing.
            SlicedSprite = new SpriteComponent( GameObject, "SlicedSprite" );
        }

        private void OnSelectionChange()
        {
            // Nothing is forwarded while disabled or when the connector is not an ILogicPopupMenu.
            if ( LogicConnector != null && IsEnabled ) LogicConnector.InvokeOnSelectionChanged( mUIPopUpList.selection );
        }

        public string Selection
        {
            get
            {
                // The selected entry is the key text shown in the list, so it can serve as a key
                // into Elements.
                return mUIPopUpList.selection;
            }
        }

        public string Background
        {
            get
            {
                return  mUIPopUpList.backgroundSprite;
            }
            set
            {
                mUIPopUpList.backgroundSprite = value;
                // Also sets the visible sliced sprite to the same name, which raises that
                // component's ValueChanged.
                SlicedSprite.Value = value;
            }
        }

        public string Highlight
        {
            get
            {
                return mUIPopUpList.highlightSprite;
            }
            set
            {
                mUIPopUpList.highlightSprite = value;
            }
        }

        public Vector2 Padding
        {
            get
            {
                return mUIPopUpList.padding;
            }
            set
            {
                mUIPopUpList.padding = value;
            }
        }

        public bool IsAnimated
        {
            get
            {
                return mUIPopUpList.isAnimated;
            }
            set
            {
                mUIPopUpList.isAnimated = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return mUIPopUpList.backgroundColor;
            }
            set
            {
                mUIPopUpList.backgroundColor = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return mUIPopUpList.backgroundColor;
            }
            set
            {
                mUIPopUpList.backgroundColor = value;
            }
        }

        public Color HighlightColor
        {
            get
            {
                return mUIPopUpList.highlightColor;
            }
            set
            {
                mUIPopUpList.highlightColor = value;
            }
        }

        public bool IsOpen
        {
            get
            {
                return mUIPopUpList.isOpen;
            }
        }

        public Position Position
        {
            get
            {
                return mUIPopUpList.position.ToPosition();
            }
            set
            {
                // Unknown values throw ArgumentOutOfRangeException from the conversion, leaving
                // the list's position unchanged.
                mUIPopUpList.position = value.ToUIPopupListPosition();
            }
        }

        private ILogicPopupMenu LogicConnector
        {
            get
            {
                // Null when the base connector is missing or of another type, which the selection
                // handler checks for.
                return base.LogicConnector as ILogicPopupMenu;
            }
        }

        public IObjectContainerComponent<object> Elements { get; private set; }
        public IContentComponent<string> Text { get; private set; }
        public IColoredContentComponent<string> SlicedSprite { get; private set; }
    }
}
