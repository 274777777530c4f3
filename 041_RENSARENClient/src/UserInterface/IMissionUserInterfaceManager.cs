/*
 * Exposes the inventory UI manager, the paperdoll manager and the user interface scene for a
 * mission, and is disposable.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Paperdolls;
using System;

namespace RENSAREN.Client.UserInterface
{
	public interface IMissionUserInterfaceManager : IDisposable
	{
		IInventoryUiManager InventoryUiManager { get; }
		IPaperdollManager PaperdollManager { get; }
		IUserInterfaceScene UserInterfaceScene { get; }
		/// <summary>
		/// Returns void and signals completion through the onMissionUserInterfaceLoadingFinished
		/// Action, so work that needs the finished interface belongs in that callback.
		/// </summary>
		void InitMissionUserInterface(IScene scene, IRuntimeLevel level, IVisualNodeManager visualNodeManager, IGameworldInstance gameWorld, Action onMissionUserInterfaceLoadingFinished, UnityCommons.Audio.IBattleAudioManager audioManager);
	}
}
