/*
 * Root UI manager with a root GameObject. It creates scene blockers per layer and looks up layers
 * and GameObjects by object or name; it is disposable.
 */
using System;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.PrivivioUI
{
	public interface IUnityUIManager : IDisposable
	{
		GameObject Root { get; }
		/// <summary>
		/// InitDone is a settable Action property rather than an event, so assigning it replaces
		/// any previous callback.
		/// </summary>
		Action InitDone { get; set; }

		void Init();
		/// <summary>
		/// The CreateSceneBlocker overloads differ only in whether an alpha is supplied.
		/// </summary>
		SceneBlockerView CreateSceneBlocker(PrivivioUILayerId layerId, float alpha);
		SceneBlockerView CreateSceneBlocker(PrivivioUILayerId layerId);
		SceneBlockerCutoutView CreateSceneBlockerCutout(PrivivioUILayerId layerId);

		IPrivivioUILayer GetLayer(PrivivioUILayerId id);
		IPrivivioUILayer GetLayerOfObject(string gameObjectName);
		IPrivivioUILayer GetLayerOfObject(GameObject gameObject);

		GameObject GetGameObject(string gameObjectName);
	}
}
