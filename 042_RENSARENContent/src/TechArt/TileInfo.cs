/*
 * Switches a tile between an idle look and an effect look by instantiating copies of prefab roots
 * under itself. Enabling the tile shows the idle copy. Execute shows the effect copy and can play
 * its sound on this object. After Duration seconds the idle copy comes back, and the overload that
 * takes onFinish then calls it. Each switch destroys the previous copy, so only one copy exists at
 * a time.
 */
using System;
using System.Collections;
using Dalvevio.Unity.AudioController;
using UnityEngine;
using Dalvevio.Unity.Audio;
using GameObject = UnityEngine.GameObject;

namespace RENSAREN.Content.TechArt
{
    [Serializable]
    public class TileInfo: MonoBehaviour
    {

        public string TileName;
        public GameObject Tile;
        public AudioClip AudioClip;
        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.AdaptiveSound);

        public GameObject EffectRoot;
        public GameObject IdleRoot;

        public float Duration;

        public bool Locked;

        private bool mPlaying;
        private GameObject mCurrentlyActive;

        public TileInfo(string name)
        {
            TileName = name;
        }

        void OnEnable()
        {
            UpdateActiveRoot(IdleRoot);
        }

        public void Execute()
        {
            Play(true);
            StartCoroutine(AutoDeactivate());
        }

        public void Execute(System.Action onFinish, bool playSoundEffectOfTileEffect)
        {
            Play(playSoundEffectOfTileEffect);
            StartCoroutine(AutoDeactivate(onFinish));
        }

        private void Play(bool playSoundEffectOfTileEffect)
        {
            // A second Execute while playing leaves the effect copy and sound as they are but
            // still starts another timer, so the first timer to end returns the tile to idle.
            if (!mPlaying)
            {
                UpdateActiveRoot(EffectRoot);

                if (AudioClip != null && playSoundEffectOfTileEffect)
                {
                    SoundManager.PlaySound(AudioClip, AudioMixer, new Dalvevio.Core.Unity.GameObject(gameObject));
                }
            }

            mPlaying = true;
        }

        IEnumerator AutoDeactivate()
        {
            yield return new WaitForSeconds(Duration);
            Deactivate();
        }

        IEnumerator AutoDeactivate(System.Action onFinish)
        {
            yield return new WaitForSeconds(Duration);
            Deactivate(onFinish);
        }

        private void Deactivate()
        {
            UpdateActiveRoot(IdleRoot);

            mPlaying = false;
        }
        private void Deactivate(System.Action onFinish)
        {
            Deactivate();
            // onFinish must not be null; it runs after the idle copy is back.
            onFinish();
        }

        void UpdateActiveRoot(GameObject root)
        {
            if (mCurrentlyActive != null)
            {
                // DestroyImmediate removes the old copy at once, so it never overlaps the new one
                // for a frame.
                DestroyImmediate(mCurrentlyActive);
                mCurrentlyActive = null;
            }
            
            if (root == null)
                return;

            mCurrentlyActive = Instantiate(root);
            // The copy is parented to this tile and placed at the tile's origin.
            mCurrentlyActive.transform.parent = transform;
            mCurrentlyActive.transform.localPosition = Vector3.zero;
        }
    }
}
