/*
 * Defines a voice set asset, created from the Dalvevio/VoiceSet asset menu, that holds a display
 * name and a list of entries pairing an id and text with an audio clip.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.DataGeneration
{
    [UsedImplicitly]
    [CreateAssetMenu(menuName = "Dalvevio/VoiceSet")]
    public class UnityVoiceset : ScriptableObject, IUnityVoiceSet
    {
        public string DisplayName;
        public List<UnityVoicesetEntry> Entries = new List<UnityVoicesetEntry>();
        
        /// <summary>
        /// Name is the Unity asset name, which is separate from the editable DisplayName.
        /// </summary>
        string IUnityVoiceSet.Name => name;
        string IUnityVoiceSet.DisplayName => DisplayName;
        /// <summary>
        /// The live list is returned, so changes made through the interface edit the asset's own
        /// entries.
        /// </summary>
        List<UnityVoicesetEntry> IUnityVoiceSet.Entries => Entries;
    }
    
    [System.Serializable]
	public class UnityVoicesetEntry
	{
		public string Id = string.Empty;
		public string Text = string.Empty;
		public AudioClip Audioclip;
	}
}
