/*
 * Entity controller for an object that exposes no movement controls. Start builds its anchors and
 * refreshes them. InitializeLogic keeps the battle audio manager so that audio events can be
 * triggered on this object's game object. The remaining overrides have empty bodies, so calling
 * them changes nothing here.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Audio;
using UnityEngine;
using Dalvevio.Audio.Parameters;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class InteractiveObjectController : AnUnityEntityController
    {
        private IBattleAudioManager mAudioManager;
        /// <summary>
        /// Always null, so callers of this controller must cope with having no movement controls.
        /// </summary>
        public override IMovementControls MovementControls
        {
            get { return null; }
        }

        [UsedImplicitly]
        private void Start()
        {
            // Anchors is only created inside Initialize, so Initialize has to run before
            // Anchors.Update.
            Initialize();

            Anchors.Update();
        }

        protected override void Initialize()
        {
            base.Initialize();

            Anchors = new AnchorController(gameObject);
        }

        public override void InitializeLogic
        (
         CalculateLineOfSightToPosition calculateLineOfSightToPosition, 
         IBattleAudioManager audioManager,
         Entity spawnDataEntity,
         IUpdateDispatcher updateDispatcher)
        {
            // Stored before the base call; PublishAudioEvent relies on this field.
            mAudioManager = audioManager;
            
            base.InitializeLogic(calculateLineOfSightToPosition, audioManager, spawnDataEntity, updateDispatcher);
        }

        public override void PublishAudioEvent(string eventName)
        {
            // Until InitializeLogic has stored a non-null manager, audio events are silently
            // dropped.
            if (mAudioManager != null)
                mAudioManager.Trigger(GameObject, new AudioGameobjectEvent(eventName));
        }

        public override void SetUnarmedOverrideLayer(bool active) { }
        public override void SetPickable(bool pickable) { }
        public override void DisableUnarmedOverrideLayer() { }
        public override void RestoreUnarmedOverrideLayer() { }
        public override void SetRenderDisabledIfInvisible(bool deactivateRenderers) { }
        public override void SetRecoilSettings(RecoilSettingIds settingId) { }
        public override void SetStance(int stance) { }
        public override void RemoveSideSteppingFlag() { }
    }
}
