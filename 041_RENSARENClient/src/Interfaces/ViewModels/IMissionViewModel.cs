/*
 * Disposable mission model gathering what the combat UI binds to: both ships, all characters,
 * character selection, timer, turn order, spawn selection, help text, both players and chat. It
 * also carries the match type and a tutorial flag, ownership tests for entities and player ids,
 * and events for turn changes and floating text.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IMissionViewModel : IDisposable
	{
        IObservableValue<IShipViewModel> OwnShip { get; }
		IObservableValue<IShipViewModel> EnemyShip { get; }
		ICharacterSelectionViewModel CharacterSelection { get; }
		IObservableCollection<ICharacterViewModel> AllCharacters { get; }
		ITimerViewModel Timer { get; }
		IObservableValue<ITurnOrderViewModel> TurnOrder { get; }
		IObservableValue<ISpawnSelectionViewModel> SpawnSelection { get; }
		IObservableValue<bool> IsVisible { get; }
		IHelpTextViewModel HelpText { get; }

		ICombatPlayerViewModel OwnPlayer { get; }
		ICombatPlayerViewModel EnemyPlayer { get; }

		IChatViewModel ChatViewModel { get; }

		/// <summary>
		/// Promise-typed, so callers must wait for it to resolve before using the channel.
		/// </summary>
		IPromise<IChatChannelViewModel> ChannelPromise { get; }

		MatchType MatchType { get; }
        
		Func<IPlayerDisconnectScene> CreatePlayerDisconnectScene { get; set; }

		bool IsOwnEntity(IVisualEntity entity);

		event Action OnTurnChanged;

		event EventHandler<OnFloatingTextEventArgs> OnShowFloatingText;

		/// <summary>
		/// Tests a numeric player id, whereas IsOwnEntity tests a visual entity.
		/// </summary>
		bool IsOwnPlayer(ulong playerId);

        bool IsTutorialMission { get; }
	}
}
