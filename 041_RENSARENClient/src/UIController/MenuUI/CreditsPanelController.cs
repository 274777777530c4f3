/*
 * Plays the end-credits component and reports completion through a finish callback. Showing the
 * panel starts the credits and registers an any-key input action, and hiding it stops them without
 * the callback. Continue is the single exit path: it unregisters the input action, stops playback
 * if it is still running, records the end time, and optionally invokes the callback.
 */
using System;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.UnityCommons.Input;
using UnityEngine;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class CreditsPanelController : AnUIController
	{
		private readonly CreditsView mCreditsView;
		private IDisposable mInputActionList;
		private readonly IInputManager mInputManager;
		private InputActionDelegate mInputAction;
		private readonly IUnityUIManager mUiManager;
		private readonly Action mFinishCallback;
		/// <summary>
		/// Time.time at which playback began, used to ignore key presses for the first two seconds.
		/// </summary>
		private float mTimeStarted;
		/// <summary>
		/// Time.time at which playback was last stopped.
		/// </summary>
		private float mTimeEnded;

		public CreditsPanelController(CreditsView view, IUnityUIManager uiManager, IInputManager inputManager, Action finishCallback) : base(view.gameObject)
		{
			mUiManager = uiManager;
			mCreditsView = view;
			mInputManager = inputManager;
			mFinishCallback = finishCallback;
		}

		public override void Show(bool active)
		{
			base.Show(active);

			if (active)
			{
				ShowCredits();
			}
			else
			{
				Continue(false);
			}
		}

		private void ShowCredits()
		{
			EasyEndCredits easyEndCredits = mCreditsView.gameObject.GetComponent<EasyEndCredits>();
			// If playback is already running, or stopped under half a second ago, the caller's
			// callback fires immediately and the credits are not restarted.
			if (!easyEndCredits.IsPlaying && UnityEngine.Time.time - mTimeEnded > .5f)
			{
				mInputAction = new InputActionDelegate(RewiredConsts.Action.Default_AnyKey, (IInputEventArgs data) => OnAnyKeyPressed());
				mInputActionList = mInputManager.Register(mInputAction);
				easyEndCredits.mFinishCallback += ()=> Continue();
				easyEndCredits?.Play();
				mTimeStarted = UnityEngine.Time.time;
			}
			else
			{
				mFinishCallback?.Invoke();
			}
		}

		private void OnAnyKeyPressed()
		{
			// For example, credits started at 10.0 ignore a key pressed at 11.5 but continue on
			// one pressed at 12.1.
			if (mCreditsView != null && mTimeStarted > 0.0f && UnityEngine.Time.time - mTimeStarted > 2.0f)
			{
				Continue();
			}
		}

		public void Continue(bool invokeCallback = true)
		{
			EasyEndCredits easyEndCredits = null;
			if (mCreditsView != null && mCreditsView.gameObject != null)
			{
				easyEndCredits = mCreditsView.gameObject.GetComponent<EasyEndCredits>();
			}

			if (mInputActionList != null)
			{
				mInputManager.Unregister(mInputAction);
				mInputActionList.Dispose();
				mInputActionList = null;
			}

			// Returns without the callback when the component is missing or no longer playing; the
			// input action has already been released above.
			if (easyEndCredits != null && !easyEndCredits.IsPlaying || easyEndCredits == null)
			{
				return;
			}

			easyEndCredits?.Stop();
			mTimeEnded = UnityEngine.Time.time;
            
            if (invokeCallback)
            {
                mFinishCallback?.Invoke();
            }
		}

		public override void Dispose()
		{
			base.Dispose();
			if (mInputActionList != null)
			{
				mInputManager.Unregister(mInputAction);
				mInputActionList.Dispose();
				mInputActionList = null;
			}
		}
	}
}
