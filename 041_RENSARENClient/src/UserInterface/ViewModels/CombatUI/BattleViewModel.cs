/*
 * Holds the combat screen's view state on top of the mission base class. It mirrors added visual
 * entities into AllVisualEntities, turns those with health and consciousness states into battle
 * character view models, tracks hovered entities and reports the battle outcome. Battle objectives
 * are initialized and registered with the gameworld event system when the mission starts, and
 * unregistered on dispose.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
  public class BattleViewModel : AMissionViewModel, IBattleViewModel
  {
    /// <summary>
    /// Starts as Undefined; only EndMission sets it, to Victory or Defeat.
    /// </summary>
    private readonly IObservableVariable<BattleOutcome> mBattleOutcome = new ObservableVariable<BattleOutcome>(BattleOutcome.Undefined);
    private BindingRepository mBindings = new BindingRepository();
    /// <summary>
    /// True while HoveredVisualEntities is non-empty; callers read it through IsHoveringOverEntity.
    /// </summary>
    private ObservableBool mIsHoveringOverEntity = new ObservableBool(false);

    public BattleViewModel(IUpdateDispatcher updateDispatcher, IActiveTeam activeTeam, ISelection selection,
      IVisualEntityRegistry visualEntityRegistry, ICampaignViewModel campaignViewModel,
      ICharacterViewModelFactory characterViewModelFactory, IBattleObjectivesViewModel battleObjectivesViewModel,
      IGameworldInstance gameworldInstance)
      : base(updateDispatcher, activeTeam, selection, visualEntityRegistry, campaignViewModel, characterViewModelFactory, gameworldInstance)
    {
      AllCharacters = new ObservableCollection<ICharacterViewModel>(new List<ICharacterViewModel>());
      AllVisualEntities = new ObservableCollection<IVisualEntity>(new List<IVisualEntity>());
      HoveredVisualEntities = new ObservableCollection<IVisualEntity>(new List<IVisualEntity>());

      BattleObjectives = battleObjectivesViewModel;

      // Bind needs AllVisualEntities, so it must run after the collections are created.
      Bind();
    }

    public IObservableValue<bool> IsHoveringOverEntity
    {
      get { return mIsHoveringOverEntity; }
    }

    public IObservableCollection<ICharacterViewModel> AllCharacters { get; }

    public IObservableCollection<IVisualEntity> AllVisualEntities { get; }

    public IObservableCollection<IVisualEntity> HoveredVisualEntities { get; }

    public IObservableVariable<BattleOutcome> BattleResult
    {
      get { return mBattleOutcome; }
    }

    private void Bind()
    {
      // AddHoveredObserver and RemoveHoveredObserver are the per-item callbacks given for
      // AllVisualEntities.
      mBindings.BindHierarchical(AllVisualEntities, AddHoveredObserver, RemoveHoveredObserver);
      mBindings.Initialize();
    }

    private void RemoveHoveredObserver(IVisualEntity viewModel, IBinding binding)
    {
      // Clears the entity from the hovered set and refreshes the flag, so the entity is no longer
      // counted as hovered.
      OnHovered(false, viewModel);
    }

    private IBinding AddHoveredObserver(IVisualEntity viewModel, BindingRepository bindingRepository)
    {
      // Entities without an entity view model get no binding; null is returned in their place.
      if (viewModel.EntityViewModel != null)
        return bindingRepository.Bind(viewModel.EntityViewModel.IsHovered,
          isHovered => { OnHovered(isHovered, viewModel); });

      return null;
    }

    private void OnHovered(bool isHovered, IVisualEntity visualEntity)
    {
      if (isHovered)
        HoveredVisualEntities.Add(visualEntity);
      else
        HoveredVisualEntities.Remove(visualEntity);

      // The flag is recomputed from the collection after each change rather than toggled, so it
      // stays true while at least one entity remains hovered.
      mIsHoveringOverEntity.Value = HoveredVisualEntities.Any();
    }

    public bool IsObjectiveCompleted
    {
      get
      {
        MapObjectiveComponent mapObjectiveComponent;
        // False when the environment entity has no MapObjectiveComponent or its objective is not
        // completed.
        if (mGameworldInstance.EnvironmentEntity.TryGetComponent(out mapObjectiveComponent) && mapObjectiveComponent.ObjectiveCompleted)
          return true;

        return false;
      }
    }

    public override void RemoveAllVisualEntities(int targetId)
    {
      // Only registry entries that are IVisualEntity go through RemoveEntity; other kinds for this
      // target are skipped.
      foreach (var visual in mVisualEntityRegistry.GetAllVisualEntitiesFor(targetId).OfType<IVisualEntity>())
        RemoveEntity(visual);
    }

    public override void EndMission(bool hasWon)
    {
      base.EndMission(hasWon);
      // The base method runs first; then hasWon true gives Victory and false gives Defeat.
      mBattleOutcome.Value = hasWon ? BattleOutcome.Victory : BattleOutcome.Defeat;
    }

    public override void Dispose()
    {
      // Objectives are unregistered from the event system before they are disposed, which mirrors
      // the registration in StartMission.
      foreach (var battleObjective in BattleObjectives.Objectives)
        mGameworldInstance.MetaSystemsContext.EventSystem.Unregister(battleObjective);

      BattleObjectives.Dispose();

      AllCharacters.DisposeAll();
      mBindings.Dispose();

      base.Dispose();
    }

    private void AddCharacter(IVisualEntity visualEntity)
    {
      // Entities without health and consciousness states get no character view model.
      if (!visualEntity.Entity.HasHealthAndConsciousnessStates())
        return;

      // Each such entity gets a battle character view model, but only those with
      // UsesStatsPanelComponent are listed in AllCharacters.
      var iCharacterViewModel = AddBattleCharacter(visualEntity, new CharacterBattleViewModel());

      if (visualEntity.Entity.HasComponent<UsesStatsPanelComponent>())
        AllCharacters.Add(iCharacterViewModel);
    }

    public override IBattleObjectivesViewModel BattleObjectives { get; }

    public override void AddEntity(IGenericVisualEntity genericVisual)
    {
      // Generic visual entities that are not IVisualEntity are ignored.
      if (genericVisual is IVisualEntity)
      {
        var visualEntity = genericVisual as IVisualEntity;
        if (visualEntity.Entity.HasHealthAndConsciousnessStates())
          AddCharacter(visualEntity);

        AllVisualEntities.Add(visualEntity);
      }
    }
    
    public override void RemoveEntity(IGenericVisualEntity genericVisual)
    {
      if (genericVisual is IVisualEntity)
      {
        var visualEntity = genericVisual as IVisualEntity;

        AllVisualEntities.Remove(visualEntity);

        if (visualEntity.Entity.HasHealthAndConsciousnessStates())
          RemoveCharacter(visualEntity);
      }
    }

    private void RemoveCharacter(IVisualEntity visualEntity)
    {
      RemoveBattleCharacter(visualEntity);
      // Removal from AllCharacters is also attempted for entities that were never listed there.
      AllCharacters.Remove(visualEntity.CharacterViewModel);
    }

    protected override void OnActionStarted()
    {
      // After the mission has ended, action start and action end are no longer forwarded to the
      // characters.
      if (mMissionEnded)
        return;

      foreach (var character in AllCharacters)
        character.OnActionStart();
    }

    protected override void OnActionEnded()
    {
      if (mMissionEnded)
        return;

      foreach (var character in AllCharacters)
        character.OnActionEnd();
    }

    public override void StartMission()
    {
      // Init runs before Objectives is read, and a null Objectives list skips registration.
      BattleObjectives.Init();
      if(BattleObjectives.Objectives!=null)
        foreach (var battleObjective in BattleObjectives.Objectives)
          mGameworldInstance.MetaSystemsContext.EventSystem.Register(battleObjective);

      // The base start runs only after the objectives are registered.
      base.StartMission();
    }
  }
}
