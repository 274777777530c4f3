/*
 * Builds the logic for a panel with a single button and ties that button to other panels.
 * SetButtonData enables the button only while two given panels are both outside a show or hide
 * animation. SetData sends clicks to an action supplied by the caller. When this panel hides,
 * SetData also makes it wait until another panel is hidden, then call HideFinished. The bindings
 * and animations are held by this object and released in Dispose.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL2;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.BlackScreenPanelL2
{
	public class BlackScreenPanelL2Logic : AParsedUserInterfaceBase, IBlackScreenPanelL2
	{
		/// <summary>
		/// Null until SetData runs; Dispose checks for that before disposing it.
		/// </summary>
		private AnimationRepository mAnimations;
		
		public ILogicPanel BlackScreenPanelL2 { get; private set; }
		public ILogicButton Button { get; private set; }
		
		private readonly BindingRepository mBindings = new BindingRepository();
		
		public BlackScreenPanelL2Logic(AssetBundle source) : base("UserInterface/MetaUI/Panels/BlackScreenPanelL2", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances()		
		{
			// Only the button is added to this list and to the root's Children; the root itself is
			// not.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			BlackScreenPanelL2 = new LogicPanel(null, "/BlackScreenPanelL2/BlackScreenPanelL2");
			Panel = BlackScreenPanelL2;
			Button = new LogicButton(BlackScreenPanelL2, "/BlackScreenPanelL2/Button");
			LogicElementList.Add(Button);
			BlackScreenPanelL2.Children.Add(Button);
		}
		
		protected override void InitializeLogicClass()
		{
			
		}
		
		public void SetButtonData(IUserInterfaceBase panel1, IUserInterfaceBase panel2)
		{
			// The enabled state follows both flags. With p1=false and p2=false the button is
			// enabled; if either is true, it is disabled.
			mBindings.MultiBind(panel1.IsShowHideAnimating, panel2.IsShowHideAnimating, Button.Enabled(), (p1, p2) => !p1 && !p2);
		}
		
		public void SetData(System.Action clickAction, IUserInterfaceBase panel, IUIContext uiContext)
		{
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			// Clicks on Button call clickAction through the bindings, which Dispose releases.
			mBindings.Click(Button, clickAction);
			// When this panel hides, the chain waits for the given panel to report that it is
			// hidden and then calls HideFinished.
			mAnimations.OnHide(this).WaitForHidden(panel).Do(HideFinished);
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		
		public override void Dispose()
		{	
			if(mAnimations != null) mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
		
	}
}
