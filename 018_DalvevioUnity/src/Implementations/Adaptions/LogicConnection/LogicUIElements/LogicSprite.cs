/*
 * Sprite element whose name, fill amount, color and size are all stored on the single sprite
 * content component of its connection component. Setting Size also records the GameObject's
 * current local scale.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicSprite : ALogicElement, ILogicSprite
    {
        public LogicSprite(ILogicElement parent, string path) : base(parent, path)
        {
        }

        private ISpriteLogicConnectionComponent ConnectorComponent
        {
            // An as cast: another component type gives null, and every property then throws.
            get { return base.ConnectorComponent as ISpriteLogicConnectionComponent; }
        }

        public string SpriteName
        {
            get { return ConnectorComponent.Sprite.Value; }
            set { ConnectorComponent.Sprite.Value = value; }
        }

        /// <summary>
        /// The fill amount goes to the sprite content component unchanged.
        /// </summary>
        public float FillAmount
        {
            get { return ConnectorComponent.Sprite.FillAmount; }
            set { ConnectorComponent.Sprite.FillAmount = value; }
        }

        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get { yield return ConnectorComponent.Sprite; }
        }

        public Color Color
        {
            get { return ConnectorComponent.Sprite.Color; }
            set { ConnectorComponent.Sprite.Color = value; }
        }

        public Vector2 Size
        {
            get { return ConnectorComponent.Sprite.Size; }
            // After the new size is applied, the transform's localScale at that moment is stored
            // in mOldScale; the getter reads only the sprite size.
            set 
            { 
                ConnectorComponent.Sprite.Size = value;
                mOldScale = ConnectorComponent.GameObject.transform.localScale;            
            }
        }
    }
}
