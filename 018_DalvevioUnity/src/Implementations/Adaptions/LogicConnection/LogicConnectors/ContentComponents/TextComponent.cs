/*
 * Wraps the first UILabel found on a GameObject or its children behind the logic-side text
 * interface. Text, color, depth and size are read and written straight on the label, and setting
 * the text raises ValueChanged with the new string.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents
{
    public class TextComponent : IContentComponent<string>
    {
        private readonly UILabel mUILabel;
        /// <summary>
        /// Backing delegate for ValueChanged; handlers are added and removed through the explicit
        /// event accessors.
        /// </summary>
        private EventHandler<ValueChangedEventArgs<string>> mValueChanged;

        public TextComponent( GameObject go )
        {
            // GetComponentInChildren checks the object itself before its descendants, so a label
            // on go wins over one deeper down.
            mUILabel = go.GetComponentInChildren<UILabel>();
        }

        public event EventHandler<ValueChangedEventArgs<string>> ValueChanged
        {
            add
            {
                mValueChanged += value;
            }
            remove
            {
                mValueChanged -= value;
            }
        }

        public string Value
        {
            get
            {
                return mUILabel.text;
            }
            set
            {
                mUILabel.text = value;
                // Raised on every assignment with the assigned string, whether or not the text
                // actually changed.
                if ( mValueChanged != null ) mValueChanged( this, new ValueChangedEventArgs<string>( value ) );
            }
        }

        public Color Color
        {
            get
            {
                return mUILabel.color;
            }
            set
            {
                mUILabel.color = value;
            }
        }

        public int Depth
        {
            get
            {
                return mUILabel.depth;
            }
            set
            {
                mUILabel.depth = value;
            }
        }

        public Vector2 Offset
        {
            get
            {
                // Only x and y of the local position are kept when converted to Vector2.
                return mUILabel.transform.localPosition;
            }
        }

        /// <summary>
        /// The label's widget size; components are truncated to whole pixels like a sprite's.
        /// </summary>
        public Vector2 Size
        {
            get
            {
                return new Vector2( mUILabel.width, mUILabel.height );
            }
            set
            {
                mUILabel.width = (int)value.x;
                mUILabel.height = (int)value.y;
            }
        }

        public void Disable()
        {
        }

        public void Enable()
        {
        }

        public void MakePixelPerfect()
        {
            mUILabel.MakePixelPerfect();
        }
    }
}
