/*
 * Drives a dialog panel that lists incoming challenge requests and offers a cancel button. The
 * constructor builds the logic tree from asset paths: the root panel becomes Panel, and each child
 * (content table, cancel button, intro and outro tweeners) is added both to LogicElementList and
 * to the root's children. SetData must run before the dialog is used, since it stores the UI
 * context, creates the animation repository and wires up the bindings. Dispose tears down the
 * animations, then the bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
namespace RENSAREN.Client.UserInterface.ReceivedChallengesDialogPanel
{
    public partial class ReceivedChallengesDialogPanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.ReceivedChallengesDialogPanel.IReceivedChallengesDialogPanel
    {
        private const float REPOSITION_DELAY_IN_SECONDS=0.050000f;
        /// <summary>
        /// Created only in SetData from the context's update dispatcher, so it stays null until
        /// then.
        /// </summary>
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings=new BindingRepository();
        private RENSAREN.Client.Interfaces.UserInterface.IUIContext mUiContext;
        public ILogicPanel ReceivedChallengesDialogPanel{get;private set;}
        public ILogicTable ContentTable{get;private set;}
        public ILogicButton CancelButton{get;private set;}
        public ILogicTweener IntroTween{get;private set;}
        public ILogicTweener OutroTween{get;private set;}
        public ReceivedChallengesDialogPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ReceivedChallengesDialogPanel",source)
        {
            CreateLogicInstances();
        }
        private void CreateLogicInstances()
        {
            LogicElementList=new List<ILogicElement>();
            // The root panel has a null parent and is the one stored in Panel; every element below
            // is created with it as parent.
            ReceivedChallengesDialogPanel=new LogicPanel(null,"/ReceivedChallengesDialogPanel/ReceivedChallengesDialogPanel");
            Panel=ReceivedChallengesDialogPanel;
            ContentTable=new LogicTable(ReceivedChallengesDialogPanel,"/ReceivedChallengesDialogPanel/ContentGroup/ContentTable");
            LogicElementList.Add(ContentTable);
            ReceivedChallengesDialogPanel.Children.Add(ContentTable);
            CancelButton=new LogicButton(ReceivedChallengesDialogPanel,"/ReceivedChallengesDialogPanel/ContentGroup/ButtonGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            ReceivedChallengesDialogPanel.Children.Add(CancelButton);
            IntroTween=new LogicTweener(ReceivedChallengesDialogPanel,"/ReceivedChallengesDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            ReceivedChallengesDialogPanel.Children.Add(IntroTween);
            OutroTween=new LogicTweener(ReceivedChallengesDialogPanel,"/ReceivedChallengesDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            ReceivedChallengesDialogPanel.Children.Add(OutroTween);
        }
        protected override void InitializeLogicClass(){}
        public void SetData(IIncomingChallengeRequestsViewModel incomingChallengeRequestsViewModel,RENSAREN.Client.Interfaces.UserInterface.IUIContext uiContext)
        {
            mUiContext=uiContext;
            mAnimations=new AnimationRepository(uiContext.UpdateDispatcher);
            // Removes any rows already in the table before the template adds rows for the current
            // requests.
            ContentTable.ClearAllContent();
            // Keeps the table in step with the request collection: OnChallengeAdded runs for
            // requests that appear and OnChallengeRemoved for those that go away.
            mBindings.Template<IIncomingChallengeRequestViewModel,IUserInterfaceBase,int>(incomingChallengeRequestsViewModel.IncomingChallengeRequestViewModels,OnChallengeAdded,OnChallengeRemoved,new int[]{ });
            // The cancel button is enabled only while no show/hide animation runs:
            // IsShowHideAnimating true maps to Enabled false, and false maps to true.
            mBindings.Bind<bool,bool>(IsShowHideAnimating,Element.Enabled(CancelButton),(animating)=>!animating);
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        public override void Dispose()
        {
            // Guards against Dispose being called before SetData, when no animation repository
            // exists yet.
            if(mAnimations!=null)mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
