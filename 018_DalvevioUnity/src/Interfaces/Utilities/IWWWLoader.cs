/*
 * Disposable, callback-based loader. Text, asset bundle, sound, texture and binary loads each take
 * a URL and a callback that receives the result, with asset bundles also passing a string. The two
 * level loads take a level name and an argument-less callback. GetRelativePathForFile maps a file
 * name to a string path.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.Utilities
{
  public interface IWWWLoader : IDisposable
  {
    void LoadText(string url, Action<string> callBack);
    void LoadAssetBundle(string url, Action<string, AssetBundle> callBack);
    void LoadSoundFile(string url, Action<AudioClip> callback);
    void LoadTextureFile(string url, Action<Texture2D> callback);
    void LoadBinaryFile(string url, Action<byte[]> callback);
    void LoadLevelFromResources(string level, Action callBack);
    void LoadLevelFromResourcesAdditive(string level, Action callBack);
    string GetRelativePathForFile(string filename);
  }
}
