/*
 * Places a loot marker over an item. The panel is anchored to the given transform as seen by the
 * given camera, and a clone of the panel's template icon gets the loot sprite and is shown. The
 * template itself is hidden, so only the clone is visible. Dispose destroys that clone; the panel
 * instance passed in is not destroyed here.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class ItemMarkerController : IDisposable
    {
        private const string MARKER_BASEPATH = "UI/Textures/CharacterMarkers/";
        private const string MARKER_LOOT = MARKER_BASEPATH + "Marker_Loot";

        private readonly LocalResourceLoader mLocalResourceLoader = new LocalResourceLoader();
        private readonly EntityMarkerPanelView mView;
        private EntityMarkerPanelView.IconView mLootMarker;

        public void Dispose()
        {
            DisposeMarker(mLootMarker);
            mLootMarker = null;
        }

        public ItemMarkerController(GameObject instance, Camera camera, Transform anchor)
        {
            mView = new EntityMarkerPanelView(instance);
            mView.Anchor.TargetCamera = camera;
            mView.Anchor.Target = anchor;
            Setup();
        }

        private void Setup()
        {
            mLootMarker = new EntityMarkerPanelView.IconView(mView.Icon.Clone());
            mLootMarker.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(MARKER_LOOT);
            mLootMarker.gameObject.SetActive(true);
            mLootMarker.gameObject.name = "LootMarker";

            mView.Icon.gameObject.SetActive(false);
        }

        private void DisposeMarker(EntityMarkerPanelView.IconView markerView)
        {
            // The Unity null check also skips an object that has already been destroyed.
            if (markerView != null && markerView.gameObject != null)
            {
                UnityEngine.Object.Destroy(markerView.gameObject);
            }
        }
    }
}
