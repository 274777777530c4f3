/*
 * Factory contract for three user interface scenes (the combat UI, a tutorial dialog window and a
 * shell activation interface), each returned as an IUserInterfaceScene.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface
{
	public interface ICombatUserInterfaceFactory
	{
		/// <summary>
		/// The player disconnect scene is passed as a Func, so the implementation decides whether
		/// and when one gets created.
		/// </summary>
		IUserInterfaceScene CreateCombatUi(IScene scene, ICombatUserInterfaceData data, IReactiveTutorialSystem tutorialSystem, Func<IPlayerDisconnectScene> createPlayerDisconnectScene, Interfaces.UserInterface.IMissionUserInterfaceManager missionUserInterfaceManager, IUIContext uiContext);
		IUserInterfaceScene CreateTutorialWindow(ITutorialDialogViewModel tutorial);
		/// <summary>
		/// Unlike the other two methods, this one takes an update dispatcher, a close callback that
		/// receives an IDisposable, and a float timeToShow.
		/// </summary>
		IUserInterfaceScene CreateShellActivationInterface(IShellContentViewModel shell, IUpdateDispatcher updateDispatcher, Action<IDisposable> onClose, float timeToShow);
	}
}
