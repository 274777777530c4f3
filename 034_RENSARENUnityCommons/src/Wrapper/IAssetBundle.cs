/*
 * Wraps a Unity AssetBundle; it loads an object by name and type, and unloads with a flag that is
 * passed through.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public interface IAssetBundle
    {
        AssetBundle AssetBundle { get; }

        object Load(string name, System.Type type);

        void Unload(bool unload);
    }
}
