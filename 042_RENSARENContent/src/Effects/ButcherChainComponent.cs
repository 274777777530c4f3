/*
 * Draws a chain that stretches from this object to a named anchor on the same character. Start
 * resolves the anchor through the CharacterAnchorPoints on the root object. After that, each frame
 * aims the chain, sizes it and sets the texture tiling along its length.
 */
using UnityEngine;
using RENSAREN.Content.TechArt;

namespace RENSAREN.Content.Effects
{
    [RequireComponent(typeof(Renderer))]
    public class ButcherChainComponent : MonoBehaviour
    {
        public string SourceAnchorName;
        private Transform mSourceTransform;
        public float XTexScale = 1f;

        void Start()
        {
            CharacterAnchorPoints origin = transform.root.GetComponent<CharacterAnchorPoints>();
            Transform sourceAnchor = origin.FindAnchor(SourceAnchorName);
            mSourceTransform = sourceAnchor;
        }
    
        void Update()
        {
            // If the two positions are equal the look direction would be a zero vector, so the
            // frame is skipped and the previous pose is kept.
            if (mSourceTransform.position == transform.position)
                return;
        
            Vector3 direction = mSourceTransform.position - transform.position;
            transform.forward = direction;

            // The local z scale and the texture tiling both use twice the world distance. At 1.5
            // units apart, z scale is 3 and tiling is (XTexScale, 3). Because this goes through
            // sharedMaterial, every renderer that shares the material gets the same tiling.
            float distance = Vector3.Distance(transform.position, mSourceTransform.position) * 2;
            transform.localScale = new Vector3(1f, 1f, distance);
        
            Vector2 texScale = new Vector2(XTexScale, distance);
            renderer.sharedMaterial.SetTextureScale("_MainTex", texScale);
        }

        public void Reset()
        {}
    }
}
