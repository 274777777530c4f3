/*
 * Wraps the prefab at the MetaUI InfoIconTextPanel path from the given asset bundle in logic
 * elements: a root panel holding a background sprite, an icon texture and a text label. The
 * constructor hands the resource path and bundle to the base class, then builds the element tree.
 * The data setters in the other part of this partial class fill the icon and text through a shared
 * binding repository, which Dispose releases before the base teardown.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.InfoIconTextPanel;

namespace RENSAREN.Client.UserInterface.InfoIconTextPanel
{
    public partial class InfoIconTextPanelLogic : AParsedUserInterfaceBase, IInfoIconTextPanel
    {

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoIconTextPanel { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Background { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Icon { get; private set; }

       public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }
       
       /// <summary>
       /// Shared by every Set...Data method in the other part of this class; each call registers
       /// its bindings here, and Dispose releases them.
       /// </summary>
       private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

        public InfoIconTextPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/InfoIconTextPanel", source)
        {
         CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list is created first because each child is added to it right after
            // construction. The root panel takes a null parent and becomes the base Panel, while
            // only the three children go into LogicElementList.
            this.LogicElementList = new List<ILogicElement>();
            this.InfoIconTextPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/InfoIconTextPanel/InfoIconTextPanel");
            this.Panel = this.InfoIconTextPanel;
            
			// Each child gets the root as parent and a path of the form /InfoIconTextPanel/<name>,
			// then is registered both in LogicElementList and in the root's Children.
			Background = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.InfoIconTextPanel, "/InfoIconTextPanel/Background");
            this.LogicElementList.Add(Background);
            this.InfoIconTextPanel.Children.Add(Background);
			
			Icon = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSimpleTexture(this.InfoIconTextPanel, "/InfoIconTextPanel/Icon");
            this.LogicElementList.Add(Icon);
            this.InfoIconTextPanel.Children.Add(Icon);
			
			Text = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.InfoIconTextPanel, "/InfoIconTextPanel/Text");
            this.LogicElementList.Add(Text);
            this.InfoIconTextPanel.Children.Add(Text);
        }
		
		public override void Dispose() {
			this.mBindings.Dispose();
			base.Dispose();
		}		

        protected override void InitializeLogicClass()
        {
            // This is the only element any of these panel classes configures in this hook; the
            // other panels leave InitializeLogicClass empty.
            this.Icon.Transparency = true;

        }
    }
}
