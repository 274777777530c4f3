/*
 * Wraps one faction tab loaded from the given asset bundle, building logic wrappers for a toggle,
 * an icon sprite, a texture and two tweeners from their hierarchy paths. A tab shows either a
 * texture or a sprite, and each setter hides the other one. Both setters finish in CommonSetData,
 * which initializes the bindings, and Dispose releases them before the base class.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.FactionTabPanel
{
	public class FactionTabPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.FactionTabPanel.IFactionTabPanel
	{
		public ILogicPanel FactionTabPanel { get; private set; }
		public ILogicCheckbox Toggle { get; private set; }
		public ILogicSprite Icon { get; private set; }
		public ILogicSimpleTexture Texture { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
				
		/// <summary>
		/// Holds every binding this tab makes, and Dispose releases it.
		/// </summary>
		private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();
		public FactionTabPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/FactionTabPanel", source)
		{
			CreateLogicInstances ();
		}
		private void CreateLogicInstances()
		{
			// Every wrapper except the root panel is added both to this list and to the panel's
			// Children.
			LogicElementList = new List <ILogicElement>();
		
			// The root panel has no parent and is also stored as the base class's Panel.
			FactionTabPanel = new LogicPanel(null, "/FactionTabPanel/FactionTabPanel");
			Panel = FactionTabPanel;
			
			Toggle = new LogicCheckbox(FactionTabPanel, "/FactionTabPanel/ScaleGroup/Toggle");
			LogicElementList.Add (Toggle);
			FactionTabPanel.Children.Add (Toggle);			
			
			Icon = new LogicSprite(FactionTabPanel, "/FactionTabPanel/ScaleGroup/Toggle/IconGroup/Icon");
			LogicElementList.Add (Icon);
			FactionTabPanel.Children.Add (Icon);			
			
			Texture = new LogicSimpleTexture(FactionTabPanel, "/FactionTabPanel/ScaleGroup/Toggle/IconGroup/Texture");
			LogicElementList.Add (Texture);
			FactionTabPanel.Children.Add (Texture);			
			
			IntroTween = new LogicTweener(FactionTabPanel, "/FactionTabPanel/IntroTween");
			LogicElementList.Add (IntroTween);
			FactionTabPanel.Children.Add (IntroTween);			
			
			OutroTween = new LogicTweener(FactionTabPanel, "/FactionTabPanel/OutroTween");
			LogicElementList.Add (OutroTween);
			FactionTabPanel.Children.Add (OutroTween);						
		}
		
		protected override void InitializeLogicClass()
		{
		}
		
		public void SetTextureData(string texturePath, Action onClickAction, bool isActive, Action tabAction)
		{
			mBindings.BindOnce(texturePath, UserInterface.Utilities.Image.Texture(Texture));
			mBindings.BindOnce(false, UserInterface.Utilities.Element.Visible(Icon));			
			// onClickAction + tabAction forms one delegate that calls both in that order on a
			// toggle click, and if either is null the other is used alone.
			CommonSetData (onClickAction + tabAction, isActive);
		}
		
		public void SetSpriteData(string spriteName, Action onClickAction, bool isActive, Action tabAction)
		{
			mBindings.BindOnce(spriteName, UserInterface.Utilities.Sprite.Texture(Icon));
			mBindings.BindOnce(false, UserInterface.Utilities.Element.Visible(Texture));
			CommonSetData (onClickAction + tabAction, isActive);
		}
		
		private void CommonSetData(Action onClickAction, bool isActive)
		{
			// The toggle state is set directly rather than through a binding, before the click
			// binding is added and the repository is initialized.
			Toggle.Value = isActive;
			mBindings.ToggleClick(Toggle, p => onClickAction());			
			mBindings.Initialize();
		}
		
		public override void Dispose()
		{
			// Bindings are disposed before the base class tears down the panel.
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
