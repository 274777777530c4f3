/*
 * Randomises the vertex colours of this object's mesh once and then removes itself. Start caches
 * the mesh and starts a ten-second timer. Update applies the colours as soon as the mesh reports
 * any; if none appear within ten seconds, it logs an error and removes the component.
 */
using UnityEngine;

namespace RENSAREN.Content.TechArt
{
    class DynamicVertexColor : MonoBehaviour
    {
        private MeshFilter meshFilter;
        private Mesh mesh;
        private Color[] vertexColor;
        private float savetyTimer;

        public Vector4 MinColorRange;
        public Vector4 MaxColorRange;
        public bool round;
        public bool OneColor;

        // Update is called once per frame
        void Update () {
            if(mesh.colors.Length > 0)
                DoIt();
        
            if(savetyTimer + 10 < Time.time)
                fail("Mesh hasn't been initialised");
        }

        void Start () {
            meshFilter = gameObject.GetComponent<MeshFilter>();
            if(meshFilter == null)
            {
                fail("Can't find [Mesh Filter]");
                return;
            }
            mesh = meshFilter.mesh;
            if(mesh == null)
            {
                fail("Can't find [Mesh]");
                return;
            }

            savetyTimer = Time.time;
        }
    
        /// <summary>
        /// Logs the reason and destroys only this component, not the GameObject.
        /// </summary>
        void fail(string text) {
            Debug.LogError("DynamicVertexColor: " + text);
            Destroy(this);
        }
        void DoIt() {
            vertexColor = mesh.colors;
            float x = 0, y = 0, z = 0, w = 0;
            int rndInt = 0;
            for (int i = 0; i < vertexColor.Length; i++)
            {
                if(OneColor)
                {
                    // Picks a value from 0 to 4; the end values 0 and 4 are half as likely as 1 to
                    // 3.
                    rndInt =  Mathf.RoundToInt(Random.value*4);//*4 for 4 colors, adjust for more or less
                }

                // Each channel is its minimum plus a random share of the maximum, so max is the
                // width of the range rather than its top: min 0.2 and max 0.5 give 0.2 to 0.7.
                // With OneColor set, only the channel matching rndInt gets the random part and 0
                // leaves all channels at their minimum. The vector's w feeds red, x green, y blue
                // and z alpha.
                x = MinColorRange.w + Random.value * MaxColorRange.w * (OneColor && rndInt != 1 ? 0 : 1);
                y = MinColorRange.x + Random.value * MaxColorRange.x * (OneColor && rndInt != 2 ? 0 : 1);
                z = MinColorRange.y + Random.value * MaxColorRange.y * (OneColor && rndInt != 3 ? 0 : 1);
                w = MinColorRange.z + Random.value * MaxColorRange.z * (OneColor && rndInt != 4 ? 0 : 1);

                if(round) {
                    x = Mathf.Round(x);
                    y = Mathf.Round(y);
                    z = Mathf.Round(z);
                    w = Mathf.Round(w);
                }

                vertexColor[i] = new Color(x, y, z, w);
            }
            mesh.colors = vertexColor;
            Destroy(this);
        }
    }
}
