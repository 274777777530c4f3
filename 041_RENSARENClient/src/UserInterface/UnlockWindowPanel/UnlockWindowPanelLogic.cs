/*
 * Builds the logic side of an unlock popup from a panel prefab and fills it from an
 * UnlockWindowData payload. The constructor creates one wrapper per element path, and registers
 * each one both in LogicElementList and as a child of the root panel. SetData must then be called.
 * It stores the callback id and the trigger target, binds the translated title, body and unlock
 * texts, the image and the title colour once each, wires the button click, and finally initializes
 * the binding repository. A later click fires the stored callback id on the stored trigger target.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.UnlockWindowPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using System;
using UnityEngine;


namespace RENSAREN.Client.UserInterface.UnlockWindowPanel 
{
	public class UnlockWindowPanelLogic:AParsedUserInterfaceBase, IUnlockWindowPanel
	{

		/// <summary>
		/// Assigned in SetData before any Bind method runs, because those methods read it without
		/// checking for null.
		/// </summary>
		private UnlockWindowData mContent;
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Copied from the content. Zero or a negative value leaves the button without effect.
		/// </summary>
		private int mTriggerCallback;
		private ITriggerableElement mTriggerableElement;
		
		public ILogicPanel UnlockWindowPanel{get;private set;}
		public ILogicSimpleTexture Icon{get;private set;}
		public ILogicLabel Text{get;private set;}
		public ILogicSprite TitleBackground{get;private set;}
		public ILogicSprite TitleLineBottom{get;private set;}
		public ILogicSprite TitleLineTop{get;private set;}
		public ILogicLabel Title{get;private set;}
		public ILogicButton Button{get;private set;}
		public ILogicSprite ButtonIcon{get;private set;}
		public ILogicGameObject UnlockGroup{get;private set;}
		public ILogicLabel UnlockText{get;private set;}

		/// <summary>
		/// The asset bundle goes to the base together with the prefab path. The scene's convenience
		/// constructor passes null here.
		/// </summary>
		public UnlockWindowPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/UnlockWindowPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// A new list is made before any wrapper exists, so the Add calls below cannot hit a
			// null list.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			
			// The root panel has a null parent and is also stored as the base Panel. Every other
			// element is created with the root as its parent.
			UnlockWindowPanel = new LogicPanel(null, @"/UnlockWindowPanel/UnlockWindowPanel");
			Panel = UnlockWindowPanel;
			Icon = new LogicSimpleTexture(UnlockWindowPanel, @"/UnlockWindowPanel/ContentGroup/Icon");
			LogicElementList.Add(Icon);
			UnlockWindowPanel.Children.Add(Icon);
			Text = new LogicLabel(UnlockWindowPanel, @"/UnlockWindowPanel/ContentGroup/Text");
			LogicElementList.Add(Text);
			UnlockWindowPanel.Children.Add(Text);
			TitleBackground = new LogicSprite(UnlockWindowPanel, @"/UnlockWindowPanel/TitleGroup/BackgroundGroup/TitleBackground");
			LogicElementList.Add(TitleBackground);
			UnlockWindowPanel.Children.Add(TitleBackground);
			TitleLineBottom = new LogicSprite(UnlockWindowPanel, @"/UnlockWindowPanel/TitleGroup/BackgroundGroup/TitleLineBottom");
			LogicElementList.Add(TitleLineBottom);
			UnlockWindowPanel.Children.Add(TitleLineBottom);
			TitleLineTop = new LogicSprite(UnlockWindowPanel, @"/UnlockWindowPanel/TitleGroup/BackgroundGroup/TitleLineTop");
			LogicElementList.Add(TitleLineTop);
			UnlockWindowPanel.Children.Add(TitleLineTop);
			Title = new LogicLabel(UnlockWindowPanel, @"/UnlockWindowPanel/TitleGroup/Title");
			LogicElementList.Add(Title);
			UnlockWindowPanel.Children.Add(Title);
			Button = new LogicButton(UnlockWindowPanel, @"/UnlockWindowPanel/ButtonGroup/Button");
			LogicElementList.Add(Button);
			UnlockWindowPanel.Children.Add(Button);
			ButtonIcon = new LogicSprite(UnlockWindowPanel, @"/UnlockWindowPanel/ButtonGroup/Button/ButtonIcon");
			LogicElementList.Add(ButtonIcon);
			UnlockWindowPanel.Children.Add(ButtonIcon);
			UnlockGroup = new LogicGameObject(UnlockWindowPanel, @"/UnlockWindowPanel/UnlockGroup");
			LogicElementList.Add(UnlockGroup);
			UnlockWindowPanel.Children.Add(UnlockGroup);
			UnlockText = new LogicLabel(UnlockWindowPanel, @"/UnlockWindowPanel/UnlockGroup/UnlockText");
			LogicElementList.Add(UnlockText);
			UnlockWindowPanel.Children.Add(UnlockText);
		}
		
		protected override void InitializeLogicClass()
		{
		}
		/// <summary>
		/// Throws InvalidOperationException when content is null or is not an UnlockWindowData.
		/// Initialize is called only after all bindings and the click handler are registered.
		/// </summary>
		public void SetData(ITriggerableElement triggerableElement, object content,IUIContext uiContext)
		{
			mContent = content as UnlockWindowData;
			if (mContent == null)
				throw new InvalidOperationException("Content is null or invalid!");
			mTriggerCallback = mContent.TriggerCallback;
			mTriggerableElement = triggerableElement;
			BindTitle();
			BindContent();
			BindUnlock();
			mBindings.Click(Button, OnClick);
			mBindings.Initialize();
		}

		/// <summary>
		/// Decides visibility before binding, so the unlock label is only filled when there is text
		/// to show.
		/// </summary>
		private void BindUnlock()
		{
			// A null or empty unlock key hides the whole group instead of showing an empty label.
			if (string.IsNullOrEmpty(mContent.UnlockText))
			{
				UnlockGroup.Visible = false;
			}
			else
			{
				UnlockGroup.Visible = true;
				mBindings.BindOnce(LocalizationManager.Instance.TranslateText(mContent.UnlockText), UnlockText.Text());
			}
		}

		private void BindContent()
		{
			mBindings.BindOnce(mContent.Image, Icon.Texture());
			// The text is a localization key that is translated once here. The result is bound
			// with BindOnce, not kept live.
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(mContent.Text), Text.Text());
		}

		private void BindTitle()
		{
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(mContent.Title), Title.Text());
			// X, Y and Z become red, green and blue. Unity's three-argument Color sets alpha to 1,
			// so (1, 0.5, 0) gives an opaque orange.
			var titleColor = new Color(mContent.TitleColor.X, mContent.TitleColor.Y, mContent.TitleColor.Z);
			// One shared colour tints the background and both title lines alike.
			mBindings.BindOnce(titleColor, TitleBackground.Color());
			mBindings.BindOnce(titleColor, TitleLineTop.Color());
			mBindings.BindOnce(titleColor, TitleLineBottom.Color());
		}

		private void OnClick()
		{
			// The id is cast to ulong only when positive. A value such as -1 would otherwise
			// become a huge id. A click with no callback does nothing.
			if(mTriggerCallback>0)
				mTriggerableElement.Fire((ulong)mTriggerCallback);
		}
	}
}
