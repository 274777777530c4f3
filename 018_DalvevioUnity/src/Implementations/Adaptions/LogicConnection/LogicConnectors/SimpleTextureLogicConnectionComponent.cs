/*
 * Adapts an NGUI UITexture on the same GameObject to the logic-side texture interface, caching it
 * in Awake so every property can reach it. Transparency swaps the material's shader between a
 * transparent and a plain unlit one. Saturation and Tinting create a material with the
 * desaturation shader when none exists, set shader values on it and toggle the widget to repaint.
 * Because all three share one material, setting Transparency afterwards replaces the desaturation
 * shader. TextureView converts between pixel rectangles and the widget's normalized uvRect, and
 * the remaining members pass straight through.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    using UnityEngine;
    using System;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    
    [AddComponentMenu("NGUI/ToLogic/Simple Texture Logic Connection Component")]
    public class SimpleTextureLogicConnectionComponent : AnLogicConnectionComponent, ISimpleTextureLogicConnectionComponent
    {
        /// <summary>
        /// Shader names are resolved with Shader.Find at the moment they are used, which returns
        /// null for a shader not included in the build.
        /// </summary>
        const string SATURATION_SHADER = "V7T/Desat-Color";
        const string TRANSPARENT_SHADER = "Unlit/Transparent Colored";
        const string DEFAULT_SHADER = "Unlit/Texture";
        #region implemented abstract members of AnLogicConnectionComponent
        
        public override string TemplateName
        {
            get
            {
                return "SimpleTexture";
            }
        }
        
        /// <summary>
        /// Enable and Disable have no body, so switching this connector on or off leaves the
        /// texture as it is.
        /// </summary>
        protected override void Disable()
        {
        }
        
        protected override void Enable()
        {
        }

        #endregion
        protected override void Awake()
        {
            base.Awake();
            UITexture = GameObject.GetComponent<UITexture>();
        }

        UITexture UITexture { get; set; }

        #region ISimpleTextureLogicConnectionComponent implementation

        /// <summary>
        /// Starts false, and the setter acts only on a change, so a first assignment of false
        /// leaves the shader alone.
        /// </summary>
        bool mTransparency;

        public bool Transparency
        {
            get
            {
                return mTransparency;
            }
            set
            {
                if (value != mTransparency)
                {
                    mTransparency = value;
                    // With no material the new flag is still stored but the shader is not touched.
                    // A material created later by Saturation or Tinting uses the desaturation
                    // shader whatever this flag says.
                    if (UITexture.material == null)
                    {
                        return;//we dont know anything about this ui texture
                    }
                    UITexture.material.shader = Shader.Find(mTransparency ? TRANSPARENT_SHADER : DEFAULT_SHADER);
                }
            }
        }

        #endregion

        #region ISimpleTextureLogicConnectionComponent implementation

        float mSaturation;

        public float Saturation
        {
            get
            {
                return mSaturation;
            }
            set
            {
                // Changes of 0.0001 or less are ignored: from 0.5, setting 0.50005 does nothing.
                // Since the field starts at 0, setting 0 first creates no material.
                if (Math.Abs(value - mSaturation) > 0.0001f)
                {
                    mSaturation = value;
                    if (UITexture.material == null)
                    {
                        UITexture.material = new Material(Shader.Find(SATURATION_SHADER));
                    }
                    UITexture.material.SetFloat("_DesaturateAmount", value);
                    // The repaint toggle runs only when the widget is already enabled, so a hidden
                    // texture stays hidden.
                    if (UITexture.enabled)//force repaint
                    {
                        UITexture.enabled = false;
                        UITexture.enabled = true;
                    }
                }
            }
        }

        #endregion

        #region ISimpleTextureLogicConnectionComponent implementation

        Color mTinting;

        public Color Tinting
        {
            get
            {
                return mTinting;
            }
            set
            {
                // Unlike Saturation there is no change check, so each assignment sets the color
                // and repaints.
                mTinting = value;
                if (UITexture.material == null)
                {
                    UITexture.material = new Material(Shader.Find(SATURATION_SHADER));
                }
                UITexture.material.SetColor("_TintColor", value);
                if (UITexture.enabled)//force repaint
                {
                    UITexture.enabled = false;
                    UITexture.enabled = true;
                }
            }
        }

        #endregion

        #region ISimpleTextureLogicConnectionComponent implementation

        public Texture Texture
        {
            get
            {
                return UITexture.mainTexture;
            }
            set
            {
                UITexture.mainTexture = value;
            }
        }

        #endregion

        #region ISimpleTextureLogicConnectionComponent implementation
        
        public Color Color
        {
            get
            {
                return UITexture.color;
            }
            set
            {
                UITexture.color = value;
            }
        }

        #endregion
        
        #region ISimpleTextureLogicConnectionComponent implementation
        
        public Rect TextureView
        {
            get
            {
                Rect uvRect = UITexture.uvRect;
                // Scales the normalized uvRect by the texture's pixel size: a 256x128 texture with
                // uvRect (0.25, 0.5, 0.5, 0.5) gives (64, 64, 128, 64). Both directions need
                // mainTexture to be set.
                return new Rect(uvRect.x * UITexture.mainTexture.width, UITexture.uvRect.y * UITexture.mainTexture.height, UITexture.uvRect.width * UITexture.mainTexture.width, UITexture.uvRect.height * UITexture.mainTexture.height);
            }
            set
            {
                // Inverse of the getter: (64, 64, 128, 64) on a 256x128 texture becomes uvRect
                // (0.25, 0.5, 0.5, 0.5).
                UITexture.uvRect = new Rect(value.x / UITexture.mainTexture.width, value.y / UITexture.mainTexture.height, value.width / UITexture.mainTexture.width, value.height / UITexture.mainTexture.height);
            }
        }
        
        #endregion
        
        #region ISimpleTextureLogicConnectionComponent implementation
        
        public void MakePixelPerfect()
        {
            UITexture.MakePixelPerfect();
        }
        
        #endregion

        #region ISimpleTextureLogicConnectionComponent implementation

        public int Depth
        {
            get
            {
                return UITexture.depth;
            }
            set
            {
                UITexture.depth = value;
            }
        }

        #endregion
    }
}
