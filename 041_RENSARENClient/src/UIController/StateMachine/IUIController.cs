/*
 * UI controller bound to a GameObject, with Setup, show and interactability control. IsDisposed
 * has a public setter, so any caller can change it.
 */
using System;
using UnityEngine;

namespace RENSAREN.Client.UIController.StateMachine
{
	public interface IUIController : IDisposable
	{
		bool IsInteractable { get; }
		bool IsSetupDone { get; }
		bool IsDisposed { get; set; }

		void Show(bool active);
		void SetInteractable(bool interactable);

		GameObject GameObject { get; }

		void Setup();
	}
}
