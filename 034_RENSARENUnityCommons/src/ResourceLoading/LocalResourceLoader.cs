/*
 * Loads assets synchronously from Unity's Resources folder. A generic loader normalizes the path
 * and turns a null path or a thrown exception into a logged default. Audio clips are wrapped on
 * top of that loader, and text is delivered through a callback as a LoadResult.
 */
using System;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.UnityCommons.ResourceLoading
{
	[IgnoreForCoverage]
	public class LocalResourceLoader : IResourceLoader, RENSAREN.UnityCommons.Utilities.IResourceLoader
	{
		/// <summary>
		/// Returns default(T), which is null for these reference types, when the path is null or
		/// the load throws. A missing asset also yields null, because Resources.Load returns null
		/// for it.
		/// </summary>
		public T LoadResource<T>( string path ) where T : UnityEngine.Object
		{
			if ( path == null )
			{
				Logger.Default.Error( "Not able to load texture of Type {0} that is null!" , typeof(T).Name );
				return default( T );
			}
			// Backslashes become forward slashes, so "Audio\Intro" is loaded as "Audio/Intro".
			string fixedPath = path.Replace( '\\' , '/' );
			try
			{
				return UnityEngine.Resources.Load<T>( fixedPath );
			}
			catch ( Exception )
			{
				Logger.Default.Error( "Could not load resource at '{0}'" , fixedPath );
			}
			return default( T );
		}

		public IAudioClip LoadAudioClip(string path)
		{
			// No wrapper is built when the load returned null.
			UnityEngine.AudioClip clip = LoadResource<UnityEngine.AudioClip>(path);
			return clip == null ? null : new AudioClip(clip);
		}

        /// <summary>
        /// Unlike LoadResource, this uses the path as given. A missing asset makes the .text access
        /// throw, and that exception is caught, logged and reported as a failed result. Either way,
        /// the callback runs once, before the method returns.
        /// </summary>
        public void LoadText(string path, Action<LoadResult<string>> callback)
        {
            LoadResult<string> result;
            try
            {
                result = new LoadResult<string>(UnityEngine.Resources.Load<UnityEngine.TextAsset>(path).text);
            }
            catch(Exception e)
            {
                Logger.Default.Error(string.Format("Error loading '{0}':\n{1}", path, e));
                result = LoadResult<string>.CreateFromException(e);
            }

            callback(result);
        }
    }
}
