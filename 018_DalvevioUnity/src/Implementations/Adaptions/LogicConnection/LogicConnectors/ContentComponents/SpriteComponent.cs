/*
 * Wraps a single NGUI UISprite behind the logic-side sprite interface. The three constructors
 * locate the sprite differently: on the given GameObject, on the object of a given widget, or on a
 * named child. The named-child form logs an error with the object's path when the child is
 * missing. All properties then read and write the sprite directly, with fill direction converted
 * through FillDirectionExtensions and a ValueChanged event raised whenever the sprite name is set.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.Extensions;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents
{
    public class SpriteComponent : ISpriteComponent
    {
        private readonly UISprite mUISprite;
        private string mEnabledSpriteName;
        /// <summary>
        /// Backing delegate for the ValueChanged event; the explicit add and remove accessors
        /// combine handlers into it.
        /// </summary>
        private EventHandler<ValueChangedEventArgs<string>> mValueChanged;

        public SpriteComponent( GameObject go )
        {
            mUISprite = go.GetComponent<UISprite>();
        }

        public SpriteComponent(UIWidget sprite)
        {
            // With a null widget the constructor returns early and no sprite is wrapped.
            if (sprite == null)
                return;

            mUISprite = sprite.GetComponent<UISprite>();
            mEnabledSpriteName = mUISprite.spriteName;
        }

        public SpriteComponent( GameObject go, string gameObjectName )
        {
            // Looks the name up under go's transform. The error below includes go's path to help
            // locate the missing child.
            var target = go.transform.FindChild( gameObjectName );
            if ( target == null )
            {
                Debug.LogError( string.Format( "No valid target for SpriteComponent found! {0}/{1}", go.PathToRoot(), gameObjectName ) );
                return;
            }
            mUISprite = target.gameObject.GetComponent<UISprite>();
            mEnabledSpriteName = mUISprite.spriteName;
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
                return mUISprite.spriteName;
            }
            set
            {
                mUISprite.spriteName = value;
                mEnabledSpriteName = value;

                // Raised on every assignment with the new name as payload, even when the name is
                // unchanged.
                if ( mValueChanged != null ) mValueChanged( this, new ValueChangedEventArgs<string>( value ) );
            }
        }

        public Vector2 Offset
        {
            get
            {
                // Only the local position's x and y are kept; z is dropped by the Vector3 to
                // Vector2 conversion.
                return mUISprite.cachedTransform.localPosition;
            }
        }

        public Vector2 Size
        {
            get
            {
                return new Vector2( mUISprite.width, mUISprite.height );
            }
            set
            {
                // Casting truncates toward zero, so a size of (12.7, 40.2) becomes a 12 by 40
                // sprite.
                mUISprite.width = (int)value.x;
                mUISprite.height = (int)value.y;
            }
        }

        public int Depth
        {
            get
            {
                return mUISprite.depth;
            }
            set
            {
                mUISprite.depth = value;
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
            mUISprite.MakePixelPerfect();
        }

        /// <summary>
        /// Exposes the wrapped sprite to subclasses; the fill-related properties below go through
        /// it.
        /// </summary>
        protected UISprite UISprite
        {
            get
            {
                return mUISprite;
            }
        }

        public Color Color
        {
            get
            {
                return mUISprite.color;
            }
            set
            {
                mUISprite.color = value;
            }
        }

        public bool Invert
        {
            get
            {
                return UISprite.invert;
            }
            set
            {
                UISprite.invert = value;
            }
        }

        public float FillAmount
        {
            get
            {
                return UISprite.fillAmount;
            }
            set
            {
                UISprite.fillAmount = value;
            }
        }

        public FillDirection FillDirection
        {
            get
            {
                return UISprite.fillDirection.ToFillDirection();
            }
            set
            {
                // Converted by name; an unlisted value falls back to Radial360 as
                // FillDirectionExtensions defines.
                UISprite.fillDirection = value.ToUISpriteFillDirection();
            }
        }

        public bool FillCenter
        {
            get
            {
                return UISprite.fillCenter;
            }
            set
            {
                UISprite.fillCenter = value;
            }
        }
    }
}
