/*
 * Wraps a panel loaded from an asset bundle in logic objects: the constructor creates the root
 * panel, a content table and intro and outro tweeners, and adds each child to both the flat
 * element list and the panel's children. SetData must be called after construction, because only
 * it gets the update dispatcher. SetData builds the animation repository, hands it both tweeners
 * and the show and hide sound paths, and then initializes bindings and animations. Dispose
 * releases the animations only if SetData created them, then the bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalRewardsPanel;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.MainGoalRewardsPanel
{
    public class MainGoalRewardsPanelLogic : AParsedUserInterfaceBase, IMainGoalRewardsPanel
    {
        public ILogicPanel MainGoalRewardsPanel { get; private set; }
        public ILogicTable ContentTable { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        private AnimationRepository mAnimations;

        /// <summary>
        /// Created eagerly and readonly, so Dispose can release it without a null check even if
        /// SetData never ran.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        public MainGoalRewardsPanelLogic(UnityEngine.AssetBundle source) : base(@"UserInterface/MetaUI/Panels/MainGoalRewardsPanel", source)
        {
            // Runs in the constructor so every element property is set before SetData passes the
            // tweeners to the animation repository.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child element is added to this list and to the panel's Children; leaving out
            // either call drops it from that structure.
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent; the children below pass it as theirs.
            MainGoalRewardsPanel = new LogicPanel(null,@"/MainGoalRewardsPanel/MainGoalRewardsPanel");
            // The base class's Panel refers to the same root object.
            Panel = MainGoalRewardsPanel;
            ContentTable = new LogicTable(MainGoalRewardsPanel, @"/MainGoalRewardsPanel/ContentGroup/ContentTable");
            LogicElementList.Add(ContentTable);
            MainGoalRewardsPanel.Children.Add(ContentTable);
            IntroTween = new LogicTweener(MainGoalRewardsPanel, @"/MainGoalRewardsPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            MainGoalRewardsPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(MainGoalRewardsPanel, @"/MainGoalRewardsPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            MainGoalRewardsPanel.Children.Add(OutroTween);
        }

        public override void Dispose()
        {
            // mAnimations stays null until SetData runs, so this check covers a panel disposed
            // before it received data.
            if (mAnimations != null) mAnimations.Dispose();

            mBindings.Dispose();

            // Base disposal runs last, after both repositories that reference this panel's
            // tweeners are released.
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUpdateDispatcher updateDispatcher)
        {
            // The repository needs the update dispatcher, which only arrives here, so it cannot be
            // built in the constructor.
            mAnimations = new AnimationRepository(updateDispatcher);
            mAnimations.BindBasicShowHideAnimation(@"Sound/UI/Show_Window_Head_0000", @"Sound/UI/Hide_Window_Head_0000", IntroTween, OutroTween, this);

            // Bindings are initialized before animations, and only after all registrations are
            // made.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
