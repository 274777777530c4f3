/*
 * Builds the loadout tab panel from an asset bundle and connects its toggle, icon, notification
 * marker and tweens to caller data. The constructor creates each element and registers it both in
 * LogicElementList and as a child of the root panel. InitializeLogicClass records the panel's
 * starting depth. SetData then binds the click callback, the icon texture, the notification state
 * and a depth switch tied to the toggle, and selects the tab whose index is 0. Dispose releases
 * those bindings before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutTabPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutTabPanel {
    public class LoadoutTabPanelLogic: AParsedUserInterfaceBase, ILoadoutTabPanel {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The click binding calls whatever this field holds when the click happens, so
        /// onButtonDown must be non-null before the toggle is clicked.
        /// </summary>
        private Action mOnButtonDown;

        /// <summary>
        /// Depth used while the toggle is on. It is set in InitializeLogicClass.
        /// </summary>
        private int mActiveDepth;
        /// <summary>
        /// The panel's own depth, captured at initialization and restored whenever the toggle turns
        /// off.
        /// </summary>
        private int mDefaultDepth;

        public ILogicPanel LoadoutTabPanel { get; private set; }

        public ILogicCheckbox Toggle { get; private set; }

        public ILogicSprite Icon { get; private set; }

        public ILogicGameObject NotificationGroup { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        public LoadoutTabPanelLogic(AssetBundle source): base("UserInterface/MetaUI/Panels/LoadoutTabPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances(){
            LogicElementList = new List<ILogicElement>();

            LoadoutTabPanel = new LogicPanel(null,
                "/LoadoutTabPanel/LoadoutTabPanel");
            Panel = LoadoutTabPanel;

            Toggle = new LogicCheckbox(LoadoutTabPanel,
                "/LoadoutTabPanel/ScaleGroup/Toggle");
            LogicElementList.Add(Toggle);
            LoadoutTabPanel.Children.Add(Toggle);

            Icon = new LogicSprite(LoadoutTabPanel,
                "/LoadoutTabPanel/ScaleGroup/Toggle/Icon");
            LogicElementList.Add(Icon);
            LoadoutTabPanel.Children.Add(Icon);

            NotificationGroup = new LogicGameObject(LoadoutTabPanel,
                "/LoadoutTabPanel/ScaleGroup/NotificationGroup");
            LogicElementList.Add(NotificationGroup);
            LoadoutTabPanel.Children.Add(NotificationGroup);

            IntroTween = new LogicTweener(LoadoutTabPanel,
                "/LoadoutTabPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutTabPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutTabPanel,
                "/LoadoutTabPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutTabPanel.Children.Add(OutroTween);

        }

        protected override void InitializeLogicClass(){
            // This must be read before SetData can change the depth; otherwise the raised value
            // would become the default.
            mDefaultDepth = Panel.Depth;
            mActiveDepth = 276;
        }

        public override void Dispose(){
            mBindings.Dispose();
            base.Dispose();
        }

        public void SetData(string name, Action onButtonDown, int panelIndex,
            IObservableValue<bool> itemNotification) {
            mOnButtonDown = onButtonDown;

            mBindings.ToggleClick(Toggle, p => mOnButtonDown());
            mBindings.BindOnce(name, Utilities.Sprite.Texture(Icon));
            // For example, with a default depth of 10, checking the toggle sets the depth to 276
            // and unchecking it sets it back to 10, so the selected tab draws above the others.
            mBindings.ValueChanged(Toggle, t => Panel.Depth = t ? mActiveDepth : mDefaultDepth);

            // Without an observable value the marker is simply hidden and never shown.
            if (itemNotification != null) {
                mBindings.Bind(itemNotification, Element.Enabled(NotificationGroup));
            }
            else {
                NotificationGroup.IsEnabled = false;
            }

            // Runs once every binding above has been registered.
            mBindings.Initialize();

            Icon.MakePixelPerfect();

            // Only the tab at index 0 starts checked. The ValueChanged binding already exists at
            // this point, so this assignment can also apply the active depth.
            Toggle.Value = panelIndex == 0;
        }
    }
}
