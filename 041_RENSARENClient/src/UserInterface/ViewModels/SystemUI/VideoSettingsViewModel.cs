/*
 * Edits video settings in observable copies bound by the settings UI and writes them to the
 * settings system on apply. The constructor loads stored values through SetValues, replaces a
 * stored resolution missing from Screen.resolutions with the current one, then runs Apply(false).
 * The next/previous methods cycle the copies through fixed entry arrays with wrap-around, and
 * nothing reaches the screen until Apply. Apply resizes the screen and either returns early on a
 * resolution change or hands off to ConfirmApply, which stores the values, sets cursor lock and
 * vSync, and optionally saves. DismissChanges reloads the stored values, and RestoreDefault loads
 * and applies the defaults.
 */
using System;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Settings;
using RENSAREN.Client.Utilities;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
	/// <summary>
	/// Holds and applies the video settings
	/// </summary>
	public class VideoSettingsViewModel : IVideoSettingsViewModel
	{
		private readonly ObservableVariable<Resolution> mResolution = new ObservableVariable<Resolution>();
		private readonly ObservableVariable<WindowModeDefinition.Entry> mWindowMode = new ObservableVariable<WindowModeDefinition.Entry>();
		private readonly ObservableVariable<XboxResolutionDefinition.Entry> mXboxResolution = new ObservableVariable<XboxResolutionDefinition.Entry>();
		private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mLockMouseToWindow = new ObservableVariable<SettingsEnabledDefinition.Entry>();
		private readonly ObservableVariable<SettingsEnabledDefinition.Entry> mEnableVSync = new ObservableVariable<SettingsEnabledDefinition.Entry>();
		private readonly ObservableFloat mGammaCorrection = new ObservableFloat();
		private readonly ObservableBool mResolutionHasChangedTrigger = new ObservableBool();

		/// <summary>
		/// Set by Apply when the edited resolution differs from the stored one, and cleared by
		/// ConfirmApply and DismissChanges; callers read it through ResolutionChanged.
		/// </summary>
		private bool mResolutionChanged;
		private bool mXboxResolutionChanged;

		/// <summary>
		/// Captured once in the constructor; cycling and validation use this snapshot, not any
		/// later contents of Screen.resolutions.
		/// </summary>
		private readonly Resolution[] mAvailableResolutions;

		private readonly ISettingsSystem mSettingsSystem;
		private readonly IInputController mInputController;
		private readonly IInputManager mInputManager;

		public VideoSettingsViewModel( ISettingsSystem settingsSystem, IInputController inputController, IInputManager inputManager)
		{
			mSettingsSystem = settingsSystem;
			mAvailableResolutions = Screen.resolutions;
			mInputController = inputController;
			mInputManager = inputManager;

			SetValues( mSettingsSystem.Settings );

			// SetValues already falls back to the current resolution for the edited copy; this
			// also corrects the stored value, so Apply below sees no resolution change.
			if( !mAvailableResolutions.Contains( mSettingsSystem.Settings.VideoSettings.Resolution.Value ) )
				mSettingsSystem.Settings.VideoSettings.Resolution.Value = Screen.currentResolution;
			Apply(false);
		}

		public VideoSettings Settings => mSettingsSystem.Settings.VideoSettings;

		public IObservableVariable<Resolution> Resolution => mResolution;
		public IObservableVariable<WindowModeDefinition.Entry> WindowMode => mWindowMode;
		public IObservableVariable<XboxResolutionDefinition.Entry> XboxResolution => mXboxResolution;
		public IObservableVariable<SettingsEnabledDefinition.Entry> LockMouseToWindow => mLockMouseToWindow;
		public IObservableVariable<SettingsEnabledDefinition.Entry> EnableVSync => mEnableVSync;
		public IObservableVariable<float> GammaCorrection => mGammaCorrection;

		public IObservableVariable<bool> ResolutionHasChangedTrigger => mResolutionHasChangedTrigger;

		public bool ResolutionChanged => mResolutionChanged;

		public bool XboxResolutionChanged => mXboxResolutionChanged;

		public void SetNextResolution()
		{
			// If the value is not in the list, IndexOf gives -1 and the step lands on index 0;
			// otherwise it wraps, e.g. index 4 of 5 goes to 0.
			var idx = Array.IndexOf(mAvailableResolutions, mResolution.Value);
			idx = (idx + 1) % mAvailableResolutions.Length;
			mResolution.Value = mAvailableResolutions[idx];
		}

		public void SetPreviousResolution()
		{
			// A value not found gives -1, the decrement makes it -2, and the check below then
			// selects the last entry as well.
			var idx = Array.IndexOf(mAvailableResolutions, mResolution.Value);

			// Dirty, but works
			idx--;
			if (idx < 0)
				idx = mAvailableResolutions.Length -1;
			mResolution.Value = mAvailableResolutions[idx];
		}


		public void SetNextXboxResolution()
		{
			var idx = Array.IndexOf( XboxResolutionDefinition.Entries, mXboxResolution.Value );
			idx = (idx + 1) % XboxResolutionDefinition.Entries.Length;
			mXboxResolution.Value = XboxResolutionDefinition.Entries[ idx ];
		}

		public void SetPreviousXboxResolution()
		{
			var idx = Array.IndexOf( XboxResolutionDefinition.Entries, mXboxResolution.Value );

			// Dirty, but works
			idx--;
			if( idx < 0 )
				idx = XboxResolutionDefinition.Entries.Length - 1;
			mXboxResolution.Value = XboxResolutionDefinition.Entries[ idx ];
		}

		public void SetNextWindowMode()
		{
			var idx = Array.IndexOf(WindowModeDefinition.Entries, mWindowMode.Value);
			idx = (idx + 1) % WindowModeDefinition.Entries.Length;
			mWindowMode.Value = WindowModeDefinition.Entries[idx];
		}

		public void SetPreviousWindowMode()
		{
			var idx = Array.IndexOf(WindowModeDefinition.Entries, mWindowMode.Value);

			// Dirty, but works
			idx--;
			if (idx < 0)
				idx = WindowModeDefinition.Entries.Length - 1;
			mWindowMode.Value = WindowModeDefinition.Entries[idx];
		}

		/// <summary>
		/// Same wrap rule as the other cycling methods, returning an index into
		/// SettingsEnabledDefinition.Entries; shared by the mouse lock and vSync toggles.
		/// </summary>
		private int NextEnabledDefinition(SettingsEnabledDefinition.Entry current)
		{
			return (Array.IndexOf(SettingsEnabledDefinition.Entries, current) + 1) % SettingsEnabledDefinition.Entries.Length;
		}

		private int PreviousEnabledDefinition(SettingsEnabledDefinition.Entry current)
		{
			int idx = Array.IndexOf(SettingsEnabledDefinition.Entries, current);
			idx--;
			if (idx < 0)
				idx = SettingsEnabledDefinition.Entries.Length - 1;
			return idx;
		}

		public void SetNextLockMouseMode()
		{
			int idx = NextEnabledDefinition(mLockMouseToWindow.Value);

			mLockMouseToWindow.Value = SettingsEnabledDefinition.Entries[idx];
		}

		public void SetPreviousLockMouseMode()
		{
			int idx = PreviousEnabledDefinition(mLockMouseToWindow.Value);

			mLockMouseToWindow.Value = SettingsEnabledDefinition.Entries[idx];
		}

		public void SetNextVSyncMode()
		{
			int idx = NextEnabledDefinition(mEnableVSync.Value);

			mEnableVSync.Value = SettingsEnabledDefinition.Entries[idx];
		}

		public void SetPreviousVSyncMode()
		{
			int idx = PreviousEnabledDefinition(mEnableVSync.Value);

			mEnableVSync.Value = SettingsEnabledDefinition.Entries[idx];
		}

		public void SetGammaCorrection(float value)
		{
			mGammaCorrection.Value = value;
		}

		public string SettingName => mSettingsSystem.Settings.VideoSettings.SettingName;

		/// <summary>
		/// Two paths. On a changed resolution it resizes, signals observers and returns before the
		/// Xbox branch and ConfirmApply, so the stored settings are not written and save is not
		/// acted on there. Otherwise it sets any Xbox resolution and calls ConfirmApply(save).
		/// </summary>
		public void Apply(bool save)
		{
			// Stay zero unless a screen size is actually set; the cursor and render-texture resets
			// below are skipped while either is zero.
			int width = 0, height = 0;
			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.Resolution.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.Resolution.ValidHardwareversion))
			{
				mResolutionChanged = !mSettingsSystem.Settings.VideoSettings.Resolution.Value.Equals(mResolution.Value);
				// The screen is resized only when the window mode or the resolution differs from
				// the stored setting.
				if (mSettingsSystem.Settings.VideoSettings.WindowMode.Value != mWindowMode.Value.Type || ResolutionChanged)
				{
					// workaround for game screen as small window, when using the edit level structure of UNITY 
					// (ON X-Box resolution was set correctly, but window was displayed as small window with only part of rendering)
					Screen.SetResolution(mResolution.Value.width, mResolution.Value.height, mWindowMode.Value.Type == WindowModeDefinition.DefinitionType.Fullscreen, mResolution.Value.refreshRate);
					width = mResolution.Value.width;
					height = mResolution.Value.height;

				}

				if (ResolutionChanged)
				{
					// Flipping the value produces a change notification every time, whatever its
					// previous state.
					mResolutionHasChangedTrigger.Value = !mResolutionHasChangedTrigger.Value;
					// Each active ScreenRatioFixer recomputes its ratio for the new size.
					foreach (var fixer in UnityEngine.Object.FindObjectsOfType<ScreenRatioFixer>())
						fixer.AdjustRatio();

					if (mInputManager.GetLastActiveControllerType() == InputType.Joystick)
					{
						Cursor.visible = false;
						if (width != 0 && height != 0)
							ResetController(width, height);
					}
					if (width != 0 && height != 0)
						OutlineController.Instance?.ResetRenderTextures(width, height);
					return;
				}
			}

			// Reached when the resolution setting is not valid for this platform or the resolution
			// did not change.
			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.XboxResolution.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.XboxResolution.ValidHardwareversion))
			{
				switch (mXboxResolution.Value.Type)
				{
					case XboxResolutionDefinition.DefinitionType.TwoK:
						// force fullscreen mode
						Screen.SetResolution(1920, 1080, true);
						width = 1920;
						height = 1080;
						break;
					case XboxResolutionDefinition.DefinitionType.FourK:
						// force fullscreen mode
						Screen.SetResolution(3840, 2160, true);
						width = 3840;
						height = 2160;
						break;
					// An unknown type leaves width and height at zero, so no cursor reset follows.
					default:
						Debug.LogError("Neither 2k nor 4k");
						break;
				}
			}

			// When a joystick was the last input, the hardware cursor is hidden and the emulated
			// cursor is fitted to the new size.
			if( mInputManager.GetLastActiveControllerType() == InputType.Joystick )
			{
				Cursor.visible = false;
				if( width != 0 && height != 0 )
					ResetController(width, height);
			}

			ConfirmApply(save);
		}

		/// <summary>
		/// Fits whichever emulated cursor is in use to a 0..width by 0..height area and centres it;
		/// e.g. 1920x1080 gives position (960, 540) and, for the world cursor, a maximum distance
		/// of 270.
		/// </summary>
		private void ResetController(int width, int height)
		{
			if (mInputController.InputUnityFunctionWrapper.MouseCursor is EmulatedWorldMouseCursor wmc)
			{
				wmc.ExtendX = new Vector2(0, width);
				wmc.ExtendZ = new Vector2(0, height);
				wmc.MaxCursorDistFromCenter = height * 0.25f; //Full height is distance to the corners if the monitor has 1:1 aspect
				wmc.SetPosition(new Vector3((wmc.ExtendX.x + wmc.ExtendX.y) / 2f, (wmc.ExtendZ.x + wmc.ExtendZ.y) / 2f, 0f));
			}

			if (mInputController.InputUnityFunctionWrapper.MouseCursor is EmulatedScreenMouseCursor smc)
			{
				smc.ExtendX = new Vector2(0, width);
				smc.ExtendZ = new Vector2(0, height);
				smc.SetPosition(new Vector3((smc.ExtendX.x + smc.ExtendX.y) / 2f, (smc.ExtendZ.x + smc.ExtendZ.y) / 2f, 0f));
			}
		}

		/// <summary>
		/// Copies every edited value into the stored settings and clears both change flags. Mouse
		/// lock is stored and applied only where valid for the platform, while vSync is always
		/// stored but applied to QualitySettings only where valid.
		/// </summary>
		public void ConfirmApply(bool save)
		{
			mResolutionChanged = false;
			mXboxResolutionChanged = false;

			mSettingsSystem.Settings.VideoSettings.Resolution.Value = mResolution.Value;
			mSettingsSystem.Settings.VideoSettings.XboxResolution.Value = mXboxResolution.Value.Type;
			mSettingsSystem.Settings.VideoSettings.WindowMode.Value = mWindowMode.Value.Type;
			mSettingsSystem.Settings.VideoSettings.EnableVSync.Value = mEnableVSync.Value.Type;
			mSettingsSystem.Settings.VideoSettings.GammaCorrection.Value = mGammaCorrection.Value;
			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.LockMouseToWindow.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.LockMouseToWindow.ValidHardwareversion))
			{
				mSettingsSystem.Settings.VideoSettings.LockMouseToWindow.Value = mLockMouseToWindow.Value.Type;

				// Enabled confines the cursor to the window; any other entry releases it.
				Cursor.lockState = mLockMouseToWindow.Value.Type == SettingsEnabledDefinition.DefinitionType.Enabled ? CursorLockMode.Confined : CursorLockMode.None;
			}

			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.EnableVSync.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.EnableVSync.ValidHardwareversion))
			{
				// One vertical blank per frame when enabled, none otherwise.
				QualitySettings.vSyncCount = mEnableVSync.Value.Type == SettingsEnabledDefinition.DefinitionType.Enabled ? 1 : 0;
			}

			// Runs after the copy above, so it sees the updated stored settings; saving comes last
			// and only when requested.
			mSettingsSystem.ApplySettingsOnLevelStart();

			if (save)
				mSettingsSystem.Save();
		}

		/// <summary>
		/// Throws away edits by reloading the stored settings, then restores the screen. The
		/// desktop resolution is reset only if it differs from the live one, and on Xbox-valid
		/// platforms any stored value other than TwoK selects 3840x2160.
		/// </summary>
		public void DismissChanges()
		{
			SetValues( mSettingsSystem.Settings );
			mResolutionChanged = false;
			mXboxResolutionChanged = false;
			int width = 0, height = 0;

			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.Resolution.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.Resolution.ValidHardwareversion))
			{
				// Compared with the live screen rather than the stored value, since Apply may
				// already have resized the screen to an unconfirmed resolution.
				if(!mResolution.Value.Equals(Screen.currentResolution))
				{
					// workaround for game screen as small window, when using the edit level structure of UNITY 
					// (ON X-Box resolution was set correctly, but window was displayed as small window with only part of rendering)
					Screen.SetResolution( mResolution.Value.width, mResolution.Value.height, mWindowMode.Value.Type == WindowModeDefinition.DefinitionType.Fullscreen, mResolution.Value.refreshRate );
					width = mResolution.Value.width;
					height = mResolution.Value.height;
				}
			}

			if (mSettingsSystem.IsValidForPlatform(mSettingsSystem.Settings.VideoSettings.XboxResolution.ValidPlatforms, mSettingsSystem.Settings.VideoSettings.XboxResolution.ValidHardwareversion))
			{
				if (mSettingsSystem.Settings.VideoSettings.XboxResolution.Value == XboxResolutionDefinition.DefinitionType.TwoK)
				{
					// force fullscreen mode
					Screen.SetResolution(1920, 1080, true);
					width = 1920;
					height = 1080;
				}
				else
				{
					// force fullscreen mode
					Screen.SetResolution(3840, 2160, true);
					width = 3840;
					height = 2160;
				}
			}

			if (mInputManager.GetLastActiveControllerType() == InputType.Joystick)
			{
				Cursor.visible = false;
				if (width != 0 && height != 0)
					ResetController(width, height);
			}

			if (width != 0 && height != 0)
				OutlineController.Instance?.ResetRenderTextures(width, height);
		}

		/// <summary>
		/// Loads the defaults into the edited copies and applies them with saving requested; Apply
		/// decides whether ConfirmApply, and so the save, is reached.
		/// </summary>
		public void RestoreDefault()
		{
			SetValues( mSettingsSystem.DefaultSettings );
			Apply(true);
		}

		/// <summary>
		/// Fills the edited copies from a settings asset, mapping each stored enum to its entry by
		/// Type; a stored resolution missing from the captured list becomes the current screen
		/// resolution.
		/// </summary>
		private void SetValues( SettingsScriptableObject settings )
		{
			mResolution.Value = mAvailableResolutions.Contains(settings.VideoSettings.Resolution.Value) ? settings.VideoSettings.Resolution.Value : Screen.currentResolution;
			mXboxResolution.Value = XboxResolutionDefinition.Entries.FirstOrDefault(e => e.Type == settings.VideoSettings.XboxResolution.Value);
			mWindowMode.Value = WindowModeDefinition.Entries.FirstOrDefault(e => e.Type == settings.VideoSettings.WindowMode.Value);
			mLockMouseToWindow.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.VideoSettings.LockMouseToWindow.Value);
			mEnableVSync.Value = SettingsEnabledDefinition.Entries.FirstOrDefault(e => e.Type == settings.VideoSettings.EnableVSync.Value);
			mGammaCorrection.Value = settings.VideoSettings.GammaCorrection.Value;
		}
	}
}
