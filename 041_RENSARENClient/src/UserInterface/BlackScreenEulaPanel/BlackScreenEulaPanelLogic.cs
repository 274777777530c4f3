/*
 * Builds the logic side of a panel loaded from an asset bundle. The constructor creates a root
 * panel with one button and two tweeners. SetData later wires the two tweeners as this panel's
 * show and hide animation, then starts the bindings and animations. Until SetData runs there are
 * no animations, and Dispose allows for that. Each child element is recorded both in
 * LogicElementList and in the root panel's Children.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenEulaPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenEulaPanel
{
	public class BlackScreenEulaPanelLogic : AParsedUserInterfaceBase, IBlackScreenEulaPanel
	{
		/// <summary>
		/// Created only in SetData, so it is null until then; Dispose checks for that before
		/// disposing it.
		/// </summary>
		private AnimationRepository mAnimations;
		
		public ILogicPanel BlackScreenEulaPanel { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		
		/// <summary>
		/// Created along with the object, so Dispose can dispose it even if SetData was never
		/// called.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		
		public BlackScreenEulaPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenEulaPanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			// The root has no parent (null) and is also assigned to the inherited Panel.
			BlackScreenEulaPanel = new LogicPanel(null, "/BlackScreenEulaPanel/BlackScreenEulaPanel");
			Panel = BlackScreenEulaPanel;
			Button = new LogicButton(BlackScreenEulaPanel, "/BlackScreenEulaPanel/Button");
			// Each child goes into both LogicElementList and the root's Children, so the two
			// collections stay in step.
			LogicElementList.Add(Button);
			BlackScreenEulaPanel.Children.Add(Button);
			IntroTween = new LogicTweener(BlackScreenEulaPanel, "/BlackScreenEulaPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			BlackScreenEulaPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(BlackScreenEulaPanel, "/BlackScreenEulaPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			BlackScreenEulaPanel.Children.Add(OutroTween);
		}
		
		public override void Dispose()
		{	
			if(mAnimations != null) mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
		public void SetData(IUIContext uiContext)
		{
			// The repository runs on the context's update dispatcher, and the animations are
			// registered before anything is initialized.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
			// Initialization comes last, after every binding and animation has been registered.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		
	}
}
