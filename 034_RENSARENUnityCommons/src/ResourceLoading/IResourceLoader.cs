/*
 * Adds typed loading of Unity objects and audio clips by path to the text loading of the Utilities
 * IResourceLoader.
 */
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.ResourceLoading
{
	public interface IResourceLoader : RENSAREN.UnityCommons.Utilities.IResourceLoader
	{
		/// <summary>
		/// Because of the UnityEngine using directive, Object here is UnityEngine.Object.
		/// </summary>
		T LoadResource<T>(string path) where T : Object;

        Dalvevio.Core.Unity.Interfaces.IAudioClip LoadAudioClip(string path);
	}
}
