/*
 * Loads text from a path and reports the outcome through a callback.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IFileLoader
    {
        void LoadText(string path, Action<LoadResult<string>> callback);
    }
}
