/*
 * Sets render queues on this renderer's shared materials in both Awake and Start. queue goes to
 * the first material, then each entry of queues goes to the material at the same index, as far as
 * both arrays reach. Nothing is set when queues is null, and because the materials are shared,
 * other renderers that use them change too.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    [RequireComponent( typeof( Renderer ) )]
    public class RenderOrder : MonoBehaviour
    {
        public int queue = 1;
        public int[] queues;

        void Awake()
        {
            if( !renderer || !renderer.sharedMaterial || queues == null )
                return;

            renderer.sharedMaterial.renderQueue = queue;
            for( int i = 0 ; i < queues.Length && i < renderer.sharedMaterials.Length ; i++ )
                renderer.sharedMaterials[ i ].renderQueue = queues[ i ];

        }
        void Start()
        {
            if( !renderer || !renderer.sharedMaterial || queues == null )
                return;

            renderer.sharedMaterial.renderQueue = queue;
            for( int i = 0 ; i < queues.Length && i < renderer.sharedMaterials.Length ; i++ )
                renderer.sharedMaterials[ i ].renderQueue = queues[ i ];

        }
    }
}
