/*
 * Builds the logic-side element tree for the shell activation panel prefab at
 * "UserInterface/CombatUI/Panels/ShellActivationWindowPanel" in the given asset bundle, then fills
 * it with one shell's data. The constructor creates a root panel and three children, two labels
 * and a texture, and registers each child both in LogicElementList and in the panel's Children.
 * SetData translates the shell's name and description through LocalizationManager, binds them and
 * the icon into one BindingRepository, and then initializes it. Dispose releases that repository
 * before the base teardown.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ShellActivationWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ShellActivationWindowPanel
{
    public class ShellActivationWindowPanelLogic : AParsedUserInterfaceBase, IShellActivationWindowPanel
    {
        public ILogicPanel ShellActivationWindowPanel { get; private set; }
        public ILogicLabel FlavorText { get; private set; }
        public ILogicLabel Name { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The base receives the prefab path inside the bundle, and the element tree is built at
        /// once, so every element property is set once construction returns.
        /// </summary>
        public ShellActivationWindowPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/CombatUI/Panels/ShellActivationWindowPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root has a null parent and is also stored in the base's Panel. It is not added
            // to LogicElementList; only its children are.
            ShellActivationWindowPanel = new LogicPanel(null, "/ShellActivationWindowPanel/ShellActivationWindowPanel");
            Panel = ShellActivationWindowPanel;

            FlavorText = new LogicLabel(ShellActivationWindowPanel, "/ShellActivationWindowPanel/ContentGroup/FlavorText");
            LogicElementList.Add(FlavorText);
            ShellActivationWindowPanel.Children.Add(FlavorText);

            Name = new LogicLabel(ShellActivationWindowPanel, "/ShellActivationWindowPanel/ContentGroup/Name");
            LogicElementList.Add(Name);
            ShellActivationWindowPanel.Children.Add(Name);

            Icon = new LogicSimpleTexture(ShellActivationWindowPanel, "/ShellActivationWindowPanel/Icon");
            LogicElementList.Add(Icon);
            ShellActivationWindowPanel.Children.Add(Icon);
        }

        public override void Dispose()
        {
            // The bindings are released first, ahead of the base class teardown.
            mBindings.Dispose();
            base.Dispose();
        }

        #region IUserInterfaceBase
        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }

        public void SetData(IShellContentViewModel shell)
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(shell.Name), Utilities.Element.Text(Name));
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(shell.Description), Utilities.Element.Text(FlavorText));
            // Unlike the two text bindings, the icon binding takes Utilities.IconPathes.Pose as a
            // third argument.
            mBindings.BindOnce(shell.Icon, Utilities.Image.Texture(Icon), Utilities.IconPathes.Pose);

            // Initialize runs only after all three BindOnce calls have been registered.
            mBindings.Initialize();
        }
        #endregion
    }
}
