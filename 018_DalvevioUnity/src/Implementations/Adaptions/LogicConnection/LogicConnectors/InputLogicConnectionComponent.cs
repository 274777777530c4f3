/*
 * Bridges an NGUI UIInput on the same GameObject to an ILogicInput connector. Awake wires the
 * submit, change and validate callbacks; submit and change forward text to the logic side only
 * while the component is enabled. Caption and Background wrap the label and the "Background" child
 * sprite, and Enable and Disable toggle them. The remaining properties read and write the UIInput
 * directly.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/Button Connector")]
	public class InputLogicConnectionComponent : AnLogicConnectionComponent, IInputLogicConnectionComponent
	{
		[SerializeField] 
		private string mLocalizationString;
		
		[SerializeField]
		private bool mAllowLineBreak;

		private ILogicInput LogicConnector { get { return base.LogicConnector as ILogicInput; } }

		private UIInput UIInput { get; set; }
		

		protected override void Awake()
		{
			base.Awake();
			Caption = new TextComponent(GameObject);
			Background = new SpriteComponent(GameObject, "Background");
			
			// Awake expects a UIInput on this GameObject, because the next lines and every later
			// UIInput member dereference it.
			UIInput = GameObject.GetComponent<UIInput>();
			EventDelegate.Add(UIInput.onSubmit, OnSubmit);
			EventDelegate.Add(UIInput.onChange, OnInputChanged);
			
			// onValidate is assigned rather than added, so it replaces any validator already set
			// on the UIInput.
			UIInput.onValidate = OnInputValidate;
		}

		/// <summary>
		/// Returning '\0' rejects the typed character. For example, Enter in a field with
		/// mAllowLineBreak false adds nothing, while every other character passes through
		/// unchanged.
		/// </summary>
		private char OnInputValidate(string text, int charindex, char addedchar)
		{
			if (addedchar == '\n' && !mAllowLineBreak)
			{
				return '\0';
			}
			
			return addedchar;
		}

		private void OnSubmit()
		{
			if (LogicConnector == null || !IsEnabled) return;

			LogicConnector.InvokeOnTextSubmitted(UIInput.text);
		}

		/// <summary>
		/// These fields keep the last two texts seen, so the connector gets a before and after
		/// pair. Starting empty and typing "a" then "ab" sends ("", "a") and then ("a", "ab").
		/// </summary>
		private string mNewText = string.Empty;
		private string mOldText = string.Empty;

		private void OnInputChanged()
		{
			// Returning before the fields are updated means edits made while disabled are not
			// tracked. The next old text reported is the last one seen while the component was
			// enabled.
			if (!IsEnabled) return;
			
			mOldText = mNewText;
			mNewText = UIInput.text;
			
			if (LogicConnector != null)
			{
				LogicConnector.InvokeOnTextChanged(mOldText, mNewText);
			}
		}

		public override string TemplateName { get { return "Input"; } }

		protected override void Disable()
		{
			Caption.Disable();
			Background.Disable();
		}
		
		protected override void Enable()
		{
			Caption.Enable();
			Background.Enable();
		}

		public IContentComponent<string> Caption { get; private set; }

		public IColoredContentComponent<string> Background { get; private set; }
		
		public string Text
		{
			get { return UIInput.text; }
			set { UIInput.text = value; }
		}

		public int CharacterLimit
		{
			get { return UIInput.characterLimit; }
			set { UIInput.characterLimit = value; }
		}
		
		/// <summary>
		/// OnInputValidate reads this flag for each typed character, so a change affects only input
		/// typed afterwards.
		/// </summary>
		public bool AllowLineBreak
		{
			get { return mAllowLineBreak; }
			set { mAllowLineBreak = value; }
		}

		public bool Selected
		{
			get { return UIInput.selected; }
			set { UIInput.selected = value; }
		}

		/// <summary>
		/// Converts between the project's KeyboardType enum and NGUI's keyboard type through the
		/// ToKeyboardType and ToUIInputKeyboardType extension methods.
		/// </summary>
		public KeyboardType KeyboardType
		{
			get { return UIInput.keyboardType.ToKeyboardType(); }
			set { UIInput.keyboardType = value.ToUIInputKeyboardType(); }
		}

		public void InitializeFromLocalization()
		{
		}

		public string LocalizationReference
		{
			get { return mLocalizationString; }
			set
			{ 
				mLocalizationString = value;
				InitializeFromLocalization(); 
			}
		}
	}
}
