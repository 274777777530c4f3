/*
 * Wraps a reward panel prefab loaded from the given asset bundle, binding a root panel, an icon
 * texture and a text label to their paths in that prefab. The constructor passes the prefab path
 * to the base class and then builds the logic elements, so the properties are set before any
 * SetData call.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ContentMainGoalRewardPanel;
using RENSAREN.Client.UserInterface.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ContentMainGoalRewardPanel
{
	public class ContentMainGoalRewardPanelLogic : AParsedUserInterfaceBase, IContentMainGoalRewardPanel
	{
		#region Properties

		#region ContentMainGoalRewardPanel

		private ILogicPanel contentMainGoalRewardPanel;

		public ILogicPanel ContentMainGoalRewardPanel {
			get { return contentMainGoalRewardPanel; }
			private set { contentMainGoalRewardPanel = value; }
		}

		#endregion

		#region Icon

		private ILogicSimpleTexture icon;

		public ILogicSimpleTexture Icon {
			get { return icon; }
			private set { icon = value; }
		}

		#endregion

		#region Text

		private ILogicLabel textLabel;

		public ILogicLabel Text {
			get { return textLabel; }
			private set { textLabel = value; }
		}

		#endregion

		#endregion

		#region Constructors

		public ContentMainGoalRewardPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ContentMainGoalRewardPanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Starts a fresh element list, then registers the icon and the label both in that list and
		/// as children of the root panel; the root itself has no parent and is handed to the base
		/// class only through Panel.
		/// </summary>
		private void CreateLogicInstances()
		{
			base.LogicElementList = new List<ILogicElement>();
			this.ContentMainGoalRewardPanel = new LogicPanel(null, "/ContentMainGoalRewardPanel/ContentMainGoalRewardPanel");
			this.Panel = this.ContentMainGoalRewardPanel;
			Icon = new LogicSimpleTexture(this.ContentMainGoalRewardPanel, "/ContentMainGoalRewardPanel/Icon");
			LogicElementList.Add(Icon);
			this.ContentMainGoalRewardPanel.Children.Add(Icon);
			Text = new LogicLabel(this.ContentMainGoalRewardPanel, "/ContentMainGoalRewardPanel/Text");
			LogicElementList.Add(Text);
			this.ContentMainGoalRewardPanel.Children.Add(Text);
		}

		#endregion

		#region Protected Methods

		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region Public Methods

		public void SetData(string iconPath, string text)
		{
			// A null or empty path skips the texture call, so the icon keeps whatever it showed
			// before.
			if (!string.IsNullOrEmpty(iconPath))
			{
				Image.Texture(Icon)(iconPath);
			}

			// The label is set on every call, even when text is null or the icon was skipped.
			Text.Text = text;
		}

		#endregion
	}
}
