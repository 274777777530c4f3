/*
 * Battle audio contract. It triggers global events or events on a GameObject, optionally with a
 * callback, and sets parameters per GameObject or globally, including in bulk through an
 * AudioParameterList. It loads and unloads audio packages by name, and keeps global parameters on
 * a Push and Pop basis. TransferParameters takes a source, a target and a params list of
 * parameters, and RegisterAsAudioObject takes a GameObject.
 */
using System;
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Audio {
    /// <summary>
    /// Battle audio through Dalvevio.Audio; dispose it to release what it holds.
    /// </summary>
    public interface IBattleAudioManager : IDisposable {
        void Trigger(AudioGlobalEvent @event);
        void Trigger([NotNull]GameObject target, AudioGameobjectEvent @event);
        void Trigger([NotNull] GameObject target, AudioGameobjectEvent @event, Action callback);
        void SetGameobject<T>([NotNull]GameObject gameObject, AudioGameobjectParameter<T> parameter, T value);
        void SetGlobal(AudioGlobalParameterFloat parameter, float value);
        /// <summary>
        /// Load and Unload take the same package name string.
        /// </summary>
        void Load(string audioPackage);
        void Unload(string audioPackage);
        /// <summary>
        /// Pop takes no value, so it pairs with an earlier Push on the same parameter.
        /// </summary>
        void Push<T>(AudioGlobalParameter<T> parameter, T value);
        void Pop<T>(AudioGlobalParameter<T> parameter);
        void TransferParameters(GameObject source, GameObject target, params AnAudioGameobjectParameter[] parameters);
        void SetGameobject(GameObject gameObject, AudioParameterList parameters);
        void RegisterAsAudioObject(GameObject go);
    }
}
