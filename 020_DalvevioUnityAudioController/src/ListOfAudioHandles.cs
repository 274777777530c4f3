using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// One of a channel's lists of handles (playing, delayed, lerping); a handle added here belongs
    /// to that channel.
    /// </summary>
    public class ListOfAudioHandles
    {
        private readonly AudioChannel mParentChannel;
        private readonly List<AudioHandle> mAudioHandles = new List<AudioHandle>();

        public ListOfAudioHandles(AudioChannel parentChannel)
        {
            mParentChannel = parentChannel;
        }

        /// <summary>
        /// The live list, not a copy.
        /// </summary>
        public IList<AudioHandle> GetAudioHandles()
        {
            return mAudioHandles;
        }

        public void AddAudioHandle(AudioHandle audioHandle)
        {
            audioHandle.ParentChannel = mParentChannel;
            mAudioHandles.Add(audioHandle);
        }

        public void AddManyAudioHandles(IEnumerable<AudioHandle> audioHandles)
        {
            foreach (var audioHandle in audioHandles.ToList())
            {
                AddAudioHandle(audioHandle);
            }
        }

        public void RemoveAudioHandle(AudioHandle audioHandle)
        {
            mAudioHandles.Remove(audioHandle);
        }

        public void RemoveNullHandles()
        {
            mAudioHandles.RemoveAll(h => h == null || !h.IsValid);
        }

        /// <summary>
        /// Destroying a handle calls its finish callback and takes it out of every list of the
        /// channel, this one included.
        /// </summary>
        public void RemoveFinishedAudioHandles()
        {
            foreach (var audioHandle in mAudioHandles.Where(h => h.IsFinished).ToList())
            {
                audioHandle.Destroy();
            }
        }

        /// <summary>
        /// Starts the handles that can play now and hands them back, taken off this list.
        /// </summary>
        public IEnumerable<AudioHandle> StartAndRemoveAllReadyHandles()
        {
            var readyHandles = mAudioHandles.Where(h => h.IsReadyToPlay).ToList();
            foreach (var audioHandle in readyHandles)
            {
                audioHandle.Start();
                mAudioHandles.Remove(audioHandle);
            }

            return readyHandles;
        }

        /// <summary>
        /// Hands back the handles whose lerp has ended, taken off this list.
        /// </summary>
        public IEnumerable<AudioHandle> RemovedLerpedHandles()
        {
            var lerpedHandles = mAudioHandles.Where(h => h.FinishedLerping).ToList();
            lerpedHandles.ForEach(h => mAudioHandles.Remove(h));
            return lerpedHandles;
        }

        public void Lerp(TimeSpan frameDuration)
        {
            mAudioHandles.ToList().ForEach(h => h.Lerp(frameDuration));
        }

        public void AdjustVolumes()
        {
            mAudioHandles.ForEach(h => h.AdjustVolume());
        }

        public void Mute()
        {
            mAudioHandles.ForEach(h => h.Mute());
        }

        public void UnMute()
        {
            mAudioHandles.ForEach(h => h.UnMute());
        }

        public void DestroyAllHandles()
        {
            mAudioHandles.ToList().ForEach(h => h.Destroy());
        }
    }
}
