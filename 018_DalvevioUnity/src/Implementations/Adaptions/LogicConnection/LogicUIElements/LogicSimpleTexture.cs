/*
 * Texture element that forwards transparency, saturation, tint, color, the texture and its visible
 * rectangle to one connection component. Unlike the other elements, the connection component is
 * itself the only content component reported to the base class.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicSimpleTexture : ALogicElement, ILogicSimpleTexture
    {
        public LogicSimpleTexture(ILogicElement parent, string path)
            : base(parent, path)
        {
        }

        private ISimpleTextureLogicConnectionComponent ConnectionComponent
        {
            // An as cast that yields null for other component types, after which every property
            // throws.
            get { return ConnectorComponent as ISimpleTextureLogicConnectionComponent; }
        }

        public bool Transparency
        {

            get { return ConnectionComponent.Transparency; }
            set { ConnectionComponent.Transparency = value; }
        }

        public float Saturation
        {
            get { return ConnectionComponent.Saturation; }
            set { ConnectionComponent.Saturation = value; }
        }

        /// <summary>
        /// Tinting and Color are separate properties on the component, and this class does not
        /// relate one to the other.
        /// </summary>
        public Color Tinting
        {
            get { return ConnectionComponent.Tinting; }
            set { ConnectionComponent.Tinting = value; }
        }

        public Texture Texture
        {
            get { return ConnectionComponent.Texture; }
            set { ConnectionComponent.Texture = value; }
        }

        /// <summary>
        /// The rectangle is passed through unchanged; its range is not checked here.
        /// </summary>
        public Rect TextureView
        {
            get { return ConnectionComponent.TextureView; }
            set { ConnectionComponent.TextureView = value; }
        }

        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            // The component yields itself, so it acts as both the connector and the content
            // component.
            get { yield return ConnectionComponent; }
        }

        public Color Color
        {
            get { return ConnectionComponent.Color; }
            set { ConnectionComponent.Color = value; }
        }
    }
}
