/*
 * Composes the account-name scene from an account-name panel and a black-screen panel, each
 * attached to its own centered anchor. The single-argument constructor creates both panels with no
 * asset bundle and chains to the main constructor, which creates the anchors and places the
 * panels. The view-model constructor chains to that and then hands the panel its data, passing the
 * scene's Hide as the close action and onClose as the follow-up action. A save whose result is
 * false therefore hides the scene first and then runs onClose.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.AccountNamePanel;
using RENSAREN.Client.Interfaces.UserInterface.AccountNameScene;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface.AccountNamePanel;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.AccountNameScene{

/// <summary>
/// Controller for the AccountNameScene.
/// </summary>
  public class AccountNameSceneLogic : ABaseUserInterfaceScene,IAccountNameScene {
#region fields set in Unity
    public IAnchorWrapper _Anchor_AccountName0 { get; private set; }
    public IAnchorWrapper _Anchor_BlackScreen1 { get; private set; }
    public IAccountNamePanel AccountNamePanel { get; private set; }
    public IBlackScreenPanel BlackScreenPanel { get; private set; }
#endregion
    /// <summary>
    /// Panels and Anchors yield in the same order, so the first panel pairs with the first anchor
    /// and the second with the second.
    /// </summary>
    public override IEnumerable<IUserInterfaceBase> Panels {
      get {
#region fields set in Unity
        yield return AccountNamePanel;
        yield return BlackScreenPanel;
#endregion
      }
    }

    public override IEnumerable<IAnchorWrapper> Anchors {
      get {
#region fields set in Unity
        yield return _Anchor_AccountName0;
        yield return _Anchor_BlackScreen1;
#endregion
      }
    }

    public AccountNameSceneLogic(ILogicRoot logicRoot):this(logicRoot,
#region stub parameters
      new AccountNamePanelLogic(null),
      new BlackScreenPanelLogic(null)
#endregion
    )
    {
    }
    private readonly BindingRepository mBindings = new BindingRepository();

    public AccountNameSceneLogic(ILogicRoot logicRoot,
#region parameters prefabs
      IAccountNamePanel accountnamepanel,
      IBlackScreenPanel blackscreenpanel
#endregion
    ):base(logicRoot) {
#region fields set in Unity
      // This anchor differs from the black-screen anchor only in its second vector, (0, 10) here
      // versus (0, 0) there.
      _Anchor_AccountName0 = logicRoot.CreateAnchor("_Anchor_AccountName0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 10f), null, 0f);
      AccountNamePanel = accountnamepanel;
      logicRoot.AttachPanelToAnchor(AccountNamePanel, _Anchor_AccountName0);
      // After attaching, z is reset to 0 while x and y keep whatever position the attachment
      // produced.
      AccountNamePanel.Position = new Vector3(AccountNamePanel.Position.x, AccountNamePanel.Position.y, 0f);

      _Anchor_BlackScreen1 = logicRoot.CreateAnchor("_Anchor_BlackScreen1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
      BlackScreenPanel = blackscreenpanel;
      logicRoot.AttachPanelToAnchor(BlackScreenPanel, _Anchor_BlackScreen1);
      BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f);
#endregion
      InitializeLogic();
    }

    public AccountNameSceneLogic(ILogicRoot logicRoot, IDisplayNameChangeViewModel viewModel, Action onClose, IUIContext uiContext)
        : this(logicRoot)
    {
      // Runs after the chained constructors have created and attached the panel, so SetData binds
      // to an already placed panel.
      AccountNamePanel.SetData(viewModel, Hide, onClose, uiContext);
    }

    /// <summary>
    /// Clean up and all bindings, animations and children.
    /// </summary>
    public override void Dispose()
    {
      // Disposes the scene's own binding repository before the base class's cleanup runs.
      mBindings.Dispose();
      base.Dispose();
    }

    private void InitializeLogic() {
    }
  }
}
