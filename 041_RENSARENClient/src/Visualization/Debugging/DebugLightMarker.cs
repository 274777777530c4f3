/*
 * Shows or hides a debug marker object and sets each of its two mesh renderers to the Lit or Unlit
 * material assigned in the inspector, per marker.
 */
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class DebugLightMarker : MonoBehaviour
    {
        public enum Marker { Lower, Upper };

        public Material Lit;
        public Material Unlit;

        public MeshRenderer mLowerRenderer;
        public MeshRenderer mUpperRenderer;

        public void SetEnabled(bool active)
        {
            gameObject.SetActive(active);
        }

        public void SetMarkerMaterial(Marker marker, bool isLit)
        {
            SetMaterial(marker, isLit ? Lit : Unlit);

        }

        private void SetMaterial(Marker marker, Material material)
        {
            // A marker value outside the two enum cases matches no branch, so no renderer is
            // changed.
            switch (marker)
            {
                case Marker.Lower:
                    mLowerRenderer.material = material;
                    break;
                case Marker.Upper:
                    mUpperRenderer.material = material;
                    break;
            }
        }

    }
}
