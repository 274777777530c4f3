/*
 * Shows a speaker portrait on the right side of a conversation screen. The constructor loads the
 * panel prefab from the asset bundle and wraps its portrait texture and its intro and outro
 * tweeners. SetData ties these wrappers to one conversation entry through a fresh animation
 * repository and the shared binding repository. Each SetData call and Dispose first tears down the
 * animations and bindings from the previous entry.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.CharacterRightPanel
{
  public class CharacterRightPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.CharacterRightPanel.ICharacterRightPanel
  {
    #region Properties
    /// <summary>
    /// Stays null until the first SetData call and is replaced on each later call, so every null
    /// check on it guards the state before any entry is shown.
    /// </summary>
    private RENSAREN.Client.UserInterface.Animations.AnimationRepository mAnimations;
    /// <summary>
    /// Created once and reused across SetData calls; it is cleared through DisposeBindings rather
    /// than replaced.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel CharacterRightPanel { get; private set; }
    public ILogicSimpleTexture Character { get; private set; }
    public ILogicTweener GroupIntroTween { get; private set; }
    public ILogicTweener GroupOutroTween { get; private set; }
    #endregion

    #region Logic
    public CharacterRightPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/CharacterRightPanel", source)
    {
      CreateLogicInstances();
    }


    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      #region ILogicPanel
      // Root element
      CharacterRightPanel = new LogicPanel(null, "/CharacterRightPanel/CharacterRightPanel");

      // The root panel is exposed through the base Panel property but is not added to
      // LogicElementList, unlike the child elements below.
      Panel = CharacterRightPanel;

      #endregion
      #region ILogicSimpleTexture
      Character = new LogicSimpleTexture(CharacterRightPanel, "/CharacterRightPanel/AnchorRightParent/AnimationGroup/Character");
      LogicElementList.Add(Character);
      CharacterRightPanel.Children.Add(Character);
      #endregion
      #region ILogicTweener
      GroupIntroTween = new LogicTweener(CharacterRightPanel, "/CharacterRightPanel/AnchorRightParent/GroupIntroTween");
      LogicElementList.Add(GroupIntroTween);
      CharacterRightPanel.Children.Add(GroupIntroTween);
      #endregion
      #region ILogicTweener
      GroupOutroTween = new LogicTweener(CharacterRightPanel, "/CharacterRightPanel/AnchorRightParent/GroupOutroTween");
      LogicElementList.Add(GroupOutroTween);
      CharacterRightPanel.Children.Add(GroupOutroTween);
      #endregion
    }

    public override void Dispose()
    {
      // Animations and bindings are released before the base teardown, while the elements they
      // point to still exist.
      DisposeBindings();
      base.Dispose();
    }

    protected override void InitializeLogicClass()
    {
    }

    public void SetData(ConversationItem entry, Interfaces.UserInterface.IUIContext uiContext)
    {
      // Without this step, a second SetData would leave the earlier entry's animations and
      // bindings running alongside the new ones.
      DisposeBindings();
      // The new repository is driven by the context's update dispatcher, so it needs a uiContext
      // for each entry.
      mAnimations = new RENSAREN.Client.UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
      // Both tweeners go into one binding together with the right speaker icon and the entry's
      // change-without-fade-out flag.
      mBindings.BindConversationCharacter(mAnimations, CharacterRightPanel, Character, entry.IconSpeakerRight, entry.SpeakerRightChangeWithoutFadeOut, GroupIntroTween, GroupOutroTween);
      // Bindings are initialized before the animation repository that was handed to them.
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void DisposeBindings()
    {
      // Null on the first SetData call and on a Dispose that comes before any SetData.
      if (mAnimations != null)
        mAnimations.Dispose();
      mBindings.Dispose();
    }
    #endregion
  }
}
