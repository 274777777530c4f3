/*
 * Renders the selected character onto a paperdoll render texture in the character panel. The
 * constructor sets up the paperdoll scene, hooks the panel's raw image and paperdoll UI to it,
 * subscribes to active-entity and resting-skill target changes, and shows the given visual entity.
 * Each change releases the previous loadout handle, copies the new entity's loadouts onto a
 * freshly loaded prefab and hands that prefab to the scene. Dispose unsubscribes, releases the
 * handle and resets the scene data.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Paperdolls;
using UnityEngine;

namespace RENSAREN.Client.UIController.Inventory {
    public class PaperdollUIController : IDisposable {
        private readonly IPaperdollManager mPaperdollManager;
        private readonly IInputManager mInputManager;
        private readonly ISelection mSelection;
        private readonly IVisualEntityFactory mVisualEntityFactory;
        private IPaperdollSceneData mPaperdollSceneData;
        private readonly CharacterPanelView mCharacterPanelView;
        /// <summary>
        /// Holds at most one loadout copy; UnregisterLoadouts disposes it before any replacement.
        /// </summary>
        private IDisposable mLoadoutsHandle;

        public PaperdollUIController(IPaperdollManager paperdollManager, IInputManager inputManager, ISelection selection, IVisualEntityFactory visualEntityFactory, CharacterPanelView characterPanelView, IInventoryVisualEntity visualEntity) {
            mPaperdollManager = paperdollManager;
            mInputManager = inputManager;
            mSelection = selection;
            mVisualEntityFactory = visualEntityFactory;
            mCharacterPanelView = characterPanelView;

            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.RestingSkillSelectedEntity.OnTargetChanged += OnSelectedEntityChanged;

            // This must run before UpdatePaperdoll, which calls SetPaperdoll on the scene data
            // created here.
            UpdatePaperdollTexture();
            UpdatePaperdoll(visualEntity);
        }

        private void OnSelectedEntityChanged(object sender, EventArgs e) {
            UpdatePaperdoll(mSelection.RestingSkillSelectedEntity.VisualEntity);
        }

        private void OnActiveEntityChanged(object sender, EventArgs e) {
            UpdatePaperdoll(mSelection.ActiveEntity.VisualEntity);
        }

        /// <summary>
        /// A null entity, or one that is not an ILoadoutVisualEntity, leaves prefab null, so the
        /// scene is handed null.
        /// </summary>
        private void UpdatePaperdoll(IGenericVisualEntity genericVisualEntity) {
            UnregisterLoadouts();
            GameObject prefab = null;

            if (genericVisualEntity != null && genericVisualEntity is ILoadoutVisualEntity) {
                ILoadoutVisualEntity visualEntity = (ILoadoutVisualEntity)genericVisualEntity;
                prefab = mVisualEntityFactory.LoadPrefabFromTemplate(genericVisualEntity.Entity);
                IUnityEntityController unityCharacterVisuals = prefab.GetComponent<IUnityEntityController>();
                // The loadouts are copied onto the prefab's controller on the ActionRender layer;
                // the returned handle is kept so the copy can be released on the next change or on
                // Dispose.
                mLoadoutsHandle = visualEntity.CopyLoadoutsTo(unityCharacterVisuals, UnityCommons.Visualization.Utilities.Layer.ActionRender);
            }

            mPaperdollSceneData.SetPaperdoll(prefab);
        }

        private void UnregisterLoadouts() {
            if (mLoadoutsHandle != null) {
                mLoadoutsHandle.Dispose();
                mLoadoutsHandle = null;
            }
        }

        private void UpdatePaperdollTexture() {
            mPaperdollSceneData = mPaperdollManager.SetupPaperdoll();
            mCharacterPanelView.PaperdollGroup.Paperdoll.RawImage.texture = mPaperdollSceneData.PaperdollRenderTexture;
            // The cast requires SetupPaperdoll to return a concrete PaperdollSceneData; any other
            // implementation throws InvalidCastException here.
            mCharacterPanelView.PaperdollGroup.Paperdoll.PaperdollUI.Initialize(mInputManager, (PaperdollSceneData)mPaperdollSceneData, 340);
        }

        public void Dispose() {
            mCharacterPanelView.PaperdollGroup.Paperdoll.PaperdollUI.Dispose();
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.RestingSkillSelectedEntity.OnTargetChanged -= OnSelectedEntityChanged;
            UnregisterLoadouts();
            // The scene is reset last, after the loadout handle on its prefab has been released.
            mPaperdollManager.Reset(mPaperdollSceneData);
        }
    }
}
