/*
 * Builds logic wrappers for an incoming-challenge panel loaded from an asset bundle, then fills
 * them from a challenge view model. The constructor creates each element by its hierarchy path and
 * registers it both in the flat element list and as a child of the root panel. SetData wires OK to
 * accept and Cancel to decline, binds the other player's name, level, avatar and tier, and
 * subscribes to accept failures so an error dialog can be shown. Dispose unsubscribes and releases
 * the bindings. Each SetData call adds another subscription and another set of bindings to the
 * same repository.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ContentChallengePanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.ContentChallengePanel {
  public class ContentChallengePanelLogic : AParsedUserInterfaceBase, IContentChallengePanel {
    /// <summary>
    /// Kept so Dispose can unsubscribe from OnChallengeAcceptFailed; stays null until SetData runs.
    /// </summary>
    private IIncomingChallengeRequestViewModel mIncomingChallengeRequestViewModel;
    /// <summary>
    /// Set by SetData and read only by OnChallengeAcceptFailed to show the dialog.
    /// </summary>
    private IErrorView mErrorView;
    public ILogicPanel ContentChallengePanel {
      get;
      private set;
    }
    public ILogicButton CancelButton {
      get;
      private set;
    }
    public ILogicSprite CancelIcon {
      get;
      private set;
    }
    public ILogicButton OkButton {
      get;
      private set;
    }
    public ILogicSprite OkIcon {
      get;
      private set;
    }
    public ILogicLabel PlayerRank {
      get;
      private set;
    }
    public ILogicSimpleTexture LeagueIconSmall {
      get;
      private set;
    }
    public ILogicSprite LeagueIconBorder {
      get;
      private set;
    }
    public ILogicSimpleTexture AvatarIcon {
      get;
      private set;
    }
    public ILogicLabel PlayerLevel {
      get;
      private set;
    }
    public ILogicLabel PlayerName {
      get;
      private set;
    }
    /// <summary>
    /// Collects every click and value binding that SetData registers; it is initialized at the end
    /// of SetData and disposed in Dispose.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();
    /// <summary>
    /// The path names the panel resource inside source; CreateLogicInstances runs immediately so
    /// every element property is set once construction ends.
    /// </summary>
    public ContentChallengePanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/ContentChallengePanel", source) {
      CreateLogicInstances();
    }
    private void CreateLogicInstances() {
      LogicElementList = new System.Collections.Generic.List<ILogicElement>();
      // The root panel has no parent and is also assigned to Panel, so the base class works on
      // this same object.
      this.ContentChallengePanel = new LogicPanel(null, "/ContentChallengePanel/ContentChallengePanel");
      this.Panel = ContentChallengePanel;
      CancelButton = new LogicButton(this.ContentChallengePanel, "/ContentChallengePanel/ButtonGroup/CancelScaleGroup/CancelButton");
      LogicElementList.Add(CancelButton);
      ContentChallengePanel.Children.Add(CancelButton);
      // Icons and the border are nested under a button or texture in the hierarchy, but they are
      // still added as direct children of the root panel.
      CancelIcon = new LogicSprite(this.ContentChallengePanel, "/ContentChallengePanel/ButtonGroup/CancelScaleGroup/CancelButton/CancelIcon");
      LogicElementList.Add(CancelIcon);
      ContentChallengePanel.Children.Add(CancelIcon);
      OkButton = new LogicButton(this.ContentChallengePanel, "/ContentChallengePanel/ButtonGroup/OkScaleGroup/OkButton");
      LogicElementList.Add(OkButton);
      ContentChallengePanel.Children.Add(OkButton);
      OkIcon = new LogicSprite(this.ContentChallengePanel, "/ContentChallengePanel/ButtonGroup/OkScaleGroup/OkButton/OkIcon");
      LogicElementList.Add(OkIcon);
      ContentChallengePanel.Children.Add(OkIcon);
      PlayerRank = new LogicLabel(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/RankingGroup/PlayerRank");
      LogicElementList.Add(PlayerRank);
      ContentChallengePanel.Children.Add(PlayerRank);
      LeagueIconSmall = new LogicSimpleTexture(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/RankingGroup/LeagueIconSmall");
      LogicElementList.Add(LeagueIconSmall);
      ContentChallengePanel.Children.Add(LeagueIconSmall);
      LeagueIconBorder = new LogicSprite(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/RankingGroup/LeagueIconSmall/LeagueIconBorder");
      LogicElementList.Add(LeagueIconBorder);
      ContentChallengePanel.Children.Add(LeagueIconBorder);
      AvatarIcon = new LogicSimpleTexture(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/AvatarIcon");
      LogicElementList.Add(AvatarIcon);
      ContentChallengePanel.Children.Add(AvatarIcon);
      PlayerLevel = new LogicLabel(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/LevelGroup/PlayerLevel");
      LogicElementList.Add(PlayerLevel);
      ContentChallengePanel.Children.Add(PlayerLevel);
      PlayerName = new LogicLabel(this.ContentChallengePanel, "/ContentChallengePanel/ContentGroup/PlayerName");
      LogicElementList.Add(PlayerName);
      ContentChallengePanel.Children.Add(PlayerName);
    }
    protected override void InitializeLogicClass() {
    }
    public void SetData(IIncomingChallengeRequestViewModel incomingChallengeRequestViewModel, IErrorView errorView) {
      // The error view is stored before the failure handler is subscribed, so the handler can
      // always reach it.
      mErrorView = errorView;
      var otherPlayerViewModel = incomingChallengeRequestViewModel.OtherPlayerViewModel;
      mIncomingChallengeRequestViewModel = incomingChallengeRequestViewModel;
      mIncomingChallengeRequestViewModel.OnChallengeAcceptFailed += OnChallengeAcceptFailed;
      mBindings.Click(OkButton, mIncomingChallengeRequestViewModel.Accept);
      mBindings.Click(CancelButton, mIncomingChallengeRequestViewModel.Decline);
      mBindings.BindOnce(otherPlayerViewModel.DisplayName, UserInterface.Utilities.Element.Text(PlayerName));
      // The raw level is passed as an argument to the localized "otherplayer_playerlevel" text
      // rather than shown directly.
      mBindings.BindOnce(otherPlayerViewModel.Level, UserInterface.Utilities.Element.Text(PlayerLevel),
        (l) => LocalizationManager.Instance.TranslateText("otherplayer_playerlevel", l));
      // When MasterImage is null or empty, no avatar binding is made and the texture keeps its
      // current content.
      if (!string.IsNullOrEmpty(otherPlayerViewModel.MasterImage)) {
        mBindings.BindOnce(otherPlayerViewModel.MasterImage, UserInterface.Utilities.Image.Texture(AvatarIcon));
      }
      // A null Tier marks the player as unranked, and this one flag drives both the border
      // visibility and the choice of branch below.
      bool tierAvailable = otherPlayerViewModel.Tier != null;
      mBindings.BindOnce(tierAvailable, UserInterface.Utilities.Element.Visible(LeagueIconBorder));
      if (tierAvailable) {
        mBindings.BindOnce(otherPlayerViewModel.Tier,
          UserInterface.Utilities.Element.Text(PlayerRank),
          (t) => LocalizationManager.Instance.TranslateText(t.Name));
        // The league texture path is derived by passing the tier's icon resource path through
        // Tiny.
        mBindings.BindOnce(otherPlayerViewModel.Tier, UserInterface.Utilities.Image.Texture(LeagueIconSmall),
          (t) => UserInterface.Utilities.IconPathes.Tiny(t.TierIconResourcePath));
      } else {
        // Unranked players get the localized unranked text, and the league texture is bound to an
        // empty path.
        mBindings.BindOnce(LocalizationManager.Instance.TranslateText("otherplayer_unrankedtext"), UserInterface.Utilities.Element.Text(PlayerRank));
        mBindings.BindOnce(string.Empty, UserInterface.Utilities.Image.Texture(LeagueIconSmall));
      }
      // Called after every binding has been registered, so all of them take part in
      // initialization.
      mBindings.Initialize();
    }
    private void OnChallengeAcceptFailed() {
      var errorMessage = LocalizationManager.Instance.TranslateText("ChallengePlayer_UponChallengeNoLongerAvailable_Message");
      var errorTitle = LocalizationManager.Instance.TranslateText("ChallengePlayer_UponChallengeNoLongerAvailable_Title");
      // The dialog callback is empty, so dismissing the message triggers no further action.
      mErrorView.ShowErrorMessage(errorMessage, () => { /* Empty */ }, errorTitle);
    }
    public override void Dispose() {
      // Only the unsubscribe depends on this null check; the bindings are disposed even if SetData
      // never ran.
      if (mIncomingChallengeRequestViewModel != null) 
          mIncomingChallengeRequestViewModel.OnChallengeAcceptFailed -= OnChallengeAcceptFailed;
        mBindings.Dispose();
      // Base disposal runs last, after the subscription and bindings are released.
      base.Dispose();
    }
  }
}
