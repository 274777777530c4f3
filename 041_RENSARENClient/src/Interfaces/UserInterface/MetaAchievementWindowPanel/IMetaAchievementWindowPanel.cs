/*
 * Declares a disposable window panel that gets an achievement popup view model, an update
 * dispatcher and a close callback.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.MetaAchievementWindowPanel
{
	public interface IMetaAchievementWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData( IAchievementPopupViewModel achievementPopupViewModel, IUpdateDispatcher updateDispatcher, Action closeWindow );
	}
}
