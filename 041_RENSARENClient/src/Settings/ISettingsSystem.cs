/*
 * Holds the current and default settings objects and checks platform validity. It saves settings,
 * and Load reports that it has finished through an Action callback. It also listens for
 * ClientMissionReadyEvent and is disposable.
 */
using Dalvevio.Events;
using Dalvevio.Platform;
using RENSAREN.Client.Mission;
using System;
using UnityEngine;

namespace RENSAREN.Client.Settings
{
	public interface ISettingsSystem : IDisposable, IEventListener<ClientMissionReadyEvent>
	{
		SettingsScriptableObject Settings { get; }
		SettingsScriptableObject DefaultSettings { get; }
		bool IsValidForPlatform(RuntimePlatform[] validPlatforms, HardwareVersion hardware);
		void Load(Action onLoadingFinished);
		void Save();
		void ApplySettingsOnLevelStart();
	}
}
