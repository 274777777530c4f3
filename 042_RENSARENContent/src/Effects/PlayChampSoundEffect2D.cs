/*
 * Plays a character-specific sound for each filtered target and finishes when all the started
 * sounds have ended. Execute looks up the clip for SoundType in each target's AgentSounds lookup,
 * starts every found clip through SoundManager on AudioMixer and keeps the returned handles.
 * Update polls those handles and notifies the timeline once all report finished.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Character;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;


namespace RENSAREN.Content.Effects
{
    public class PlayChampSoundEffect2D : MonoBehaviour, IVisualEffect
    {
        public FilteredAgent Targets;
        public CharacterSoundType SoundType;
        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.Effects);

        private List<AudioClip> mAudioClips;
        private ITimeline mOwningTimeline;
        private List<IAudioHandle> mAudioHandles;


        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            // The commentator sound type is refused here: the error is logged and the effect
            // finishes without storing the timeline or playing anything.
            if( SoundType == CharacterSoundType.SpawnCommentator )
            {
                Logger.Error("PlayChampSoundEffect2D-Execute: For commentator, use PlaySpawnCommentEffect");
                owningTimeline.EffectFinished(this);
                return;
            }

            mOwningTimeline = owningTimeline;
            mAudioClips = new List<AudioClip>();
            mAudioHandles = new List<IAudioHandle>();

            // Targets selects which entities from the effect parameters receive the sound.
            List<ITimelineEntity> targetList = Targets.FilterTarget(EffectHelper.ToParameters(programmingEnvironment));
            foreach( ITimelineEntity timelineEntity in targetList )
            {
                var characterSounds = timelineEntity.GameObject.GetComponent<AgentSounds>().SoundLookup;

                // Entities with no lookup, no entry for SoundType, or a null clip are skipped with
                // a warning and add no handle.
                if( characterSounds == null )
                {
                    Logger.Warning("No 'character sounds' set for character {0}", timelineEntity.GameObject.name);
                    continue;
                }

                if( !characterSounds.ContainsKey( SoundType ) || characterSounds[SoundType] == null )
                {
                    Logger.Warning("No '{0}' sound set for character {1}", SoundType, timelineEntity.GameObject.name);
                    continue;
                }

                mAudioClips.Add( characterSounds[SoundType] );
            }

            // Clips are played only after the whole target list is scanned, so all sounds start in
            // the same call.
            foreach( IAudioHandle audioHandle in mAudioClips.Select( ac => SoundManager.PlaySound( ac, AudioMixer ) ) )
                mAudioHandles.Add( audioHandle );
        }

        private void Update()
        {
            // All over an empty handle list is true, so when no clip was found the effect finishes
            // on the first Update.
            if( mAudioHandles != null && mAudioHandles.All( ah => ah.IsFinished ) )
                if( mOwningTimeline != null )
                    mOwningTimeline.EffectFinished( this );
        }

        public void ResetAndDeactivate()
        {
            mAudioClips?.Clear();
            // Nulling the timeline keeps Update from reporting after a reset, since All over the
            // cleared handles would be true.
            mOwningTimeline = null;
            mAudioHandles?.Clear();
        }
    }
}
