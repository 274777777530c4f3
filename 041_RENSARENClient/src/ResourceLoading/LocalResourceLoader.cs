/*
 * Loads a Unity resource by path and casts it to the requested type, logging and returning null on
 * a null path or a failing load.
 */
using System;
using RENSAREN.Client.Interfaces.ResourceLoading;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.ResourceLoading
{
    public class LocalResourceLoader : IResourceLoader
    {
        public T LoadResource<T>(string path) where T : class
        {
            if(path == null)
            {
                Logger.Error("Image path is null");
                return null;
            }
            // Backslashes become slashes, for example "Images\Icon" becomes "Images/Icon".
            var cpath = path.Replace('\\', '/');
            try
            {
                // The as cast returns null when the loaded object is not a T.
                return Resources.Load(cpath) as T;
            }
            catch(Exception)
            {
                Logger.Error("Could not load resource at '{0}'", cpath);
                return null;
            }
        }
    }
}
