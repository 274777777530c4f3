/*
 * UI state owning a set of IUIController objects, with enable, disable, pushed-on-stack, init,
 * show and interactability hooks; it is disposable.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.UIController.StateMachine
{
	public interface IUserInterfaceState : IDisposable
	{
		IEnumerable<IUIController> UIControllers { get; }

		void OnEnable();
		void OnDisable();
		void OnPushedOnStack();

		void Init();

		void Show(bool show);
		void SetInteractable(bool interactable);
	}
}
