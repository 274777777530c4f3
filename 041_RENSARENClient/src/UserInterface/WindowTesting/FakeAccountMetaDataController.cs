/*
 * Supplies account data from a LevelUpDataSceneData snapshot through the IAccountMetaDataViewModel
 * interface. Level, experience, experience required and soft currency start at the snapshot's
 * values as observable ints. The soft currency reward is kept separately until
 * ApplySoftCurrencyReward adds it to the observable balance, so anything bound to SoftCurrency
 * sees the change.
 */
namespace RENSAREN.Client.UserInterface.WindowTesting
{
  using System;

  using Dalvevio.Unity.NGUI.DataBinding;

  using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
  using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

  internal class FakeAccountMetaDataController : IAccountMetaDataViewModel
  {
    private readonly IObservableValue<int> mLevel;

    private readonly IObservableValue<int> mExperience;

    /// <summary>
    /// Kept as a writable variable, unlike the other three, because ApplySoftCurrencyReward assigns
    /// its Value.
    /// </summary>
    private readonly IObservableVariable<int> mSoftCurrency;

    private readonly IObservableValue<int> mExperienceRequired;

    /// <summary>
    /// Fixed at construction; each ApplySoftCurrencyReward call adds it again.
    /// </summary>
    private readonly int mSoftCurrencyReward;

    public FakeAccountMetaDataController(LevelUpDataSceneData data)
    {
      // Level, experience and experience required are seeded from the snapshot's old values, not
      // from values after a level-up.
      this.mLevel = new ObservableInt(data.OldLevel);

      this.mExperience = new ObservableInt(data.OldExperience);

      this.mExperienceRequired = new ObservableInt(data.OldExperienceRequired);

      this.mSoftCurrency = new ObservableInt(data.SoftCurrency);

      this.mSoftCurrencyReward = data.SoftCurrencyReward;
    }

    #region Implementation of IAccountMetaDataViewModel

    public IObservableValue<string> AccountName { get; set; }

    public IObservableValue<int> Level
    {
      get
      {
        return this.mLevel;
      }
    }

    public IObservableValue<int> Experience
    {
      get
      {
        return this.mExperience;
      }
    }

    public IObservableValue<int> ExperienceRequired
    {
      get
      {
        return this.mExperienceRequired;
      }
    }

    public IObservableValue<int> SeasonId
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> LeaguePoints
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> SoftCurrency
    {
      get
      {
        return this.mSoftCurrency;
      }
    }

    public IObservableValue<int> EloPoints
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> AiEloPoints
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> SeasonWins
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> LastTutorialSavePoint
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IObservableValue<int> MissionBonusPoints { get; private set; }

    public IObservableCollection<ServerClientCommons.Interfaces.Metagameplay.Account.AccountDailyQuestSlotData> ActiveDailyQuests { get; private set; }

    public IObservableCollection<int> TriggeredRateDialogueAchievements { get; private set; }

    public ISoftCurrencyBalanceViewModel SoftCurrencyBalance { get; private set; }

    #endregion

    /// <summary>
    /// Calling this repeatedly adds the reward again each time.
    /// </summary>
    public void ApplySoftCurrencyReward()
    {
      // Example: a balance of 100 with a reward of 25 becomes 125, and a second call gives 150.
      this.mSoftCurrency.Value += this.mSoftCurrencyReward;
    }
  }
}
