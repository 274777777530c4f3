/*
 * Represents one mercenary slot in a multiplayer lobby. It resolves the mercenary's portrait and
 * name from static entity templates and exposes them, together with the mercenary id and the
 * assigned player id, as observables for binding. Changing the mercenary resolves its display data
 * again, assigning a player only stores the id, and toggling hands the slot's index to the lobby
 * view model.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class MercAssignmentGroupViewModel : IMercAssignmentGroupViewModel
    {
        /// <summary>
        /// Fixed slot index passed to the lobby on toggle; the setter is private and only the
        /// constructor sets it.
        /// </summary>
        public int PlayerIndex { get; private set; }
        public IObservableValue<int> MercenaryId => mMercenaryId;
        public IObservableValue<int> PlayerId => mPlayerId;
        public IObservableValue<string> MercPortrait => mMercPortrait;
        public IObservableValue<string> Name => mName;

        private readonly IStaticData mStaticData;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IMultiplayerLobbyViewModel mLobbyViewModel;

        private readonly ObservableInt mMercenaryId = new ObservableInt();
        /// <summary>
        /// Starts at -1 until AssignToPlayer stores a player id; the stored id is not
        /// range-checked.
        /// </summary>
        private readonly ObservableInt mPlayerId = new ObservableInt(-1);
        private readonly ObservableString mMercPortrait = new ObservableString();
        private readonly ObservableString mName = new ObservableString();

        public MercAssignmentGroupViewModel(IStaticData staticData, IMultiplayerManager multiplayerManager, IMultiplayerLobbyViewModel lobbyViewModel, int playerIndex, int mercenaryId)
        {
            mStaticData = staticData;
            PlayerIndex = playerIndex;
            mMultiplayerManager = multiplayerManager;
            mLobbyViewModel = lobbyViewModel;

            // Resolves the portrait and name right away, so bindings have values from construction
            // on.
            SetMercenaryId(mercenaryId);
        }

        /// <summary>
        /// GetMercenaryInfo returns null when the template or its character definition is missing,
        /// and the portrait and name are then cleared.
        /// </summary>
        public void SetMercenaryId(int mercenaryId)
        {
            var mercInfo = GetMercenaryInfo(mercenaryId);

            // The id is stored even when no template matches, so MercenaryId can hold an id that
            // has no portrait or name.
            mMercenaryId.Value = mercenaryId;
            mMercPortrait.Value = mercInfo?.Portrait;
            mName.Value = mercInfo?.Name;
        }

        public void TogglePlayer()
        {
            mLobbyViewModel.TogglePlayer(PlayerIndex);
        }

        public void AssignToPlayer(int playerId)
        {
            mPlayerId.Value = playerId;
        }

        private PlayerManagementMercenaryInfo GetMercenaryInfo(int mercenaryId)
        {
            // A template without a CharacterDefinitionComponent also yields null; once that
            // component is present, the NameComponent is read without a null check.
            if (mStaticData.GameData.EntityDefinitions.TryGetTemplate(mercenaryId, out var entity))
            {
                var characterDefinitionComponent = entity.GetComponent<CharacterDefinitionComponent>();
                if (characterDefinitionComponent != null)
                {
                    return new PlayerManagementMercenaryInfo { Portrait = characterDefinitionComponent.PortraitPath, Name = entity.GetComponent<NameComponent>().Name };
                }
            }

            return null;
        }
    }
}
