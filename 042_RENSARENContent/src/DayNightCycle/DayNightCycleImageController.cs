/*
 * Cross-fades between two sprites on a UI Image according to the time of day. OnEnable clones
 * BaseImage into an overlay placed directly above it. Each SetTimeOfDay call then shows the
 * earlier snapshot's sprite on the base and the later one on the overlay, with the overlay's alpha
 * set to the blend progress from Lookup. OnDisable destroys the overlay, and IsInitialized keeps
 * SetTimeOfDay doing nothing until OnEnable has built it.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;
using UnityEngine.UI;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Content.DayNightCycle {
    public class DayNightCycleImageController : MonoBehaviour, IDayNightCycleController {
        [Header("Target")]
        public Image BaseImage;

        private Image mOverlayImage;
        
        private Color mOriginalColor;

        [Header("Daytime Settings")]
        public List<Snapshot> DaytimeSnapshots = new List<Snapshot>();
        
        public void SetTimeOfDay(float timeOfDay) {
            if (!IsInitialized()) {
                return;
            }

            // because we don't want to break anything with surprising object having to be on.
            if (!mOverlayImage.gameObject.activeSelf) {
                mOverlayImage.gameObject.SetActive(true);
            }

            Snapshot before;
            Snapshot after;
            var lerpProgress = DayNightCycleHelper.Lookup(DaytimeSnapshots, timeOfDay, out before, out after);

            BaseImage.overrideSprite = before.Image;
            mOverlayImage.overrideSprite = after.Image;
            // Only the alpha changes and the clone's original RGB is kept, so at progress 0.25 the
            // later sprite shows through at a quarter opacity.
            mOverlayImage.color = new Color(mOriginalColor.r,mOriginalColor.g,mOriginalColor.b,lerpProgress);
        }

        public bool IsConfiguredCorrectly() {
            if (BaseImage == null) {
                return false;
            }

            var parent = BaseImage.transform;
            // Walks from this object up through all its ancestors. If BaseImage sits on any of
            // them, cloning it would also clone this controller.
            for (var current = transform; current != null; current = current.parent) {
                if (parent == current) {
                    return false;
                }
            }
            return true;

        }
        private void OnEnable() {
            if (!IsConfiguredCorrectly()) {
                Logger.Default.Error(string.Format("{0}: The {1} cannot be the parent or the same gameobject of {2}",
                    "DayNightCycleImageController", 
                    "BaseImage" ,
                    "DayNightCycleImageController"));
                return;
            }
            mOverlayImage = Instantiate(BaseImage.gameObject).GetComponent<Image>();
            mOverlayImage.transform.SetParent(BaseImage.transform.parent,false);
            // The next sibling index makes the overlay render on top of BaseImage under the same
            // parent.
            mOverlayImage.transform.SetSiblingIndex(BaseImage.transform.GetSiblingIndex()+1);
            
            mOriginalColor = mOverlayImage.color;
            // The overlay stays hidden until the first SetTimeOfDay call turns it on.
            mOverlayImage.gameObject.SetActive(false);

        }

        private void OnDisable() {
            if (!IsInitialized()) {
                return;
            }
            if (!IsInitialized()) {
                return;
            }
            Destroy(mOverlayImage.gameObject);
            
        
        }

        private bool IsInitialized() {
            if (mOverlayImage == null) {
                // waits until OnEnable was called and the mOverlayImage is rebuild/initialized
                return false;
            }
            return true;
        }

        [System.Serializable]
        public class Snapshot : IDayNightCycleSnapshot {
            /// <summary>
            /// The hour at which this sprite is fully shown.
            /// </summary>
            [Range(0, 24)]
            public float Daytime;

            [UsedImplicitly]
            public Sprite Image;

            float IDayNightCycleSnapshot.Daytime { get { return Daytime; } }
        }
    }
}
