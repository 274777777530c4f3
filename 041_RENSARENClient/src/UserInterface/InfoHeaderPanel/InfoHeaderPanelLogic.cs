/*
 * Builds the logic-side model of a panel loaded from an asset bundle: a header label plus a
 * parameter table of four icon/label slots. The constructor wraps each element by its hierarchy
 * path and registers it, and InitializeLogicClass gathers the slots into two parallel arrays. Each
 * public Set method binds a header text once into the shared BindingRepository, binds all four
 * slots through BindFact against the shared mVisibility observable, and then calls Initialize on
 * the repository. Dispose releases those bindings before the base cleanup runs.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.InfoHeaderPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.InfoHeaderPanel
{
    /// <summary>
    /// Exposes every panel element as a typed logic wrapper, so callers and the bindings work
    /// through these properties rather than through the hierarchy paths.
    /// </summary>
    public class InfoHeaderPanelLogic : AParsedUserInterfaceBase, IInfoHeaderPanel
    {
        /// <summary>
        /// Root of the element tree; it is created with a null parent and also assigned to the base
        /// Panel property, but it is not added to LogicElementList.
        /// </summary>
        public ILogicPanel InfoHeaderPanel { get; private set; }       
        public ILogicLabel Header { get; private set; }
        public ILogicTablePositioned ParameterTable { get; private set; }
        public ILogicLabel Icon01Text { get; private set; }
        public ILogicLabel Icon02Text { get; private set; }
        public ILogicLabel Icon04Text { get; private set; }
        public ILogicSprite Icon04 { get; private set; }
        public ILogicSprite Icon03 { get; private set; }
        public ILogicSprite Icon02 { get; private set; }
        public ILogicSprite Icon01 { get; private set; }
        public ILogicLabel Icon03Text { get; private set; }

        /// <summary>
        /// Collects every binding made by the Set methods; each setter registers its bindings first
        /// and then calls Initialize on this repository.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Every fact binding uses this as its source, but the converter lambdas ignore its value,
        /// so each result depends only on the icon or text captured at bind time.
        /// </summary>
        private readonly ObservableBool mVisibility = new ObservableBool();
        /// <summary>
        /// Passes the resource path and bundle to the base, then builds the element wrappers right
        /// away so the properties are set before any setter runs.
        /// </summary>
        public InfoHeaderPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/InfoHeaderPanel", source) 
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// For each element: construct the wrapper with the root panel as parent and its hierarchy
        /// path, add it to LogicElementList, then add it to the root's Children; the icon and text
        /// paths sit under ParameterTable, yet their logic parent is still the root panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Replaces the list, so anything registered earlier is dropped.
            LogicElementList = new List<ILogicElement>();
            this.InfoHeaderPanel = new LogicPanel(null, "/InfoHeaderPanel/InfoHeaderPanel");
            this.Panel = this.InfoHeaderPanel;
            this.Header = new LogicLabel(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/Header");
            LogicElementList.Add(this.Header);
            this.InfoHeaderPanel.Children.Add(this.Header);
            this.ParameterTable = new LogicTablePositioned(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable");
            LogicElementList.Add(this.ParameterTable);
            this.InfoHeaderPanel.Children.Add(this.ParameterTable);
            this.Icon01Text = new LogicLabel(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon01Text");
            LogicElementList.Add(this.Icon01Text);
            this.InfoHeaderPanel.Children.Add(this.Icon01Text);
            this.Icon02Text = new LogicLabel(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon02Text");
            LogicElementList.Add(this.Icon02Text);
            this.InfoHeaderPanel.Children.Add(this.Icon02Text);
            this.Icon04Text = new LogicLabel(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon04Text");
            LogicElementList.Add(this.Icon04Text);
            this.InfoHeaderPanel.Children.Add(this.Icon04Text);
            this.Icon04 = new LogicSprite(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon04");
            LogicElementList.Add(this.Icon04);
            this.InfoHeaderPanel.Children.Add(this.Icon04);
            this.Icon03 = new LogicSprite(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon03");
            LogicElementList.Add(this.Icon03);
            this.InfoHeaderPanel.Children.Add(this.Icon03);
            this.Icon02 = new LogicSprite(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon02");
            LogicElementList.Add(this.Icon02);
            this.InfoHeaderPanel.Children.Add(this.Icon02);
            this.Icon01 = new LogicSprite(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon01");
            LogicElementList.Add(this.Icon01);
            this.InfoHeaderPanel.Children.Add(this.Icon01);
            this.Icon03Text = new LogicLabel(this.InfoHeaderPanel, "/InfoHeaderPanel/OffsetGroup/ParameterTable/Icon03Text");
            LogicElementList.Add(this.Icon03Text);
            this.InfoHeaderPanel.Children.Add(this.Icon03Text);
        }

        /// <summary>
        /// The bindings are disposed first, then the base class disposal runs.
        /// </summary>
        public override void Dispose()
        {         
            mBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Reads the element properties, so it relies on CreateLogicInstances having run; otherwise
        /// both arrays would hold nulls.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            // The arrays are parallel: index i pairs an icon with its text, e.g. index 2 holds
            // Icon03 and Icon03Text, whatever order the properties were declared in.
            FactIcons = new ILogicSprite[] { Icon01, Icon02, Icon03, Icon04 };
            FactLabels = new ILogicLabel[] { Icon01Text, Icon02Text, Icon03Text, Icon04Text };                
        }

        private ILogicLabel[] FactLabels { get; set; }
        private ILogicSprite[] FactIcons { get; set; }

        /// <summary>
        /// The header string is bound exactly as passed, without translation; all four fact slots
        /// are then bound empty.
        /// </summary>
        public void SetData(string headerText, params FactContent[] facts)
        {
            mBindings.BindOnce(headerText, Header.Text());

            BindEmptyFacts();

            // Initialize is called only after the header and slot bindings are registered, so it
            // sees the complete set.
            mBindings.Initialize();
        }

        /// <summary>
        /// Translates the view model's Name through the localization manager as a binding
        /// converter, so the header shows the translated text rather than the raw name.
        /// </summary>
        public void SetSkillData(ISkillContentViewModel viewModel)
        {
            mBindings.BindOnce(viewModel.Name, Header.Text(), v => LocalizationManager.Instance.TranslateText(v));          
            BindEmptyFacts();
            mBindings.Initialize();
        }

        private void BindFacts(ISkillContentViewModel viewModel, BindingRepository bindings)
        {
            BindFact(bindings, mVisibility, Icon01, string.Empty, Icon01Text, string.Empty);
            BindFact(bindings, mVisibility, Icon02, string.Empty, Icon02Text, string.Empty);
            BindFact(bindings, mVisibility, Icon03, string.Empty, Icon03Text, string.Empty);
            BindFact(bindings, mVisibility, Icon04, string.Empty, Icon04Text, string.Empty);
            bindings.Bind(mVisibility, _ => ParameterTable.Reposition());
        }

        /// <summary>
        /// Same steps as the ISkillContentViewModel overload, applied to an ISkillViewModel.
        /// </summary>
        public void SetSkillData(ISkillViewModel viewModel)
        {
            mBindings.BindOnce(viewModel.Name, Header.Text(), v => LocalizationManager.Instance.TranslateText(v));
            BindEmptyFacts();
            mBindings.Initialize();
        }

        private void BindFacts(ISkillViewModel viewModel, BindingRepository bindings)
        {
            BindFact(bindings, mVisibility, Icon01, string.Empty, Icon01Text, string.Empty);
            BindFact(bindings, mVisibility, Icon02, string.Empty, Icon02Text, string.Empty);
            BindFact(bindings, mVisibility, Icon03, string.Empty, Icon03Text, string.Empty);
            BindFact(bindings, mVisibility, Icon04, string.Empty, Icon04Text, string.Empty);
            bindings.Bind(mVisibility, _ => ParameterTable.Reposition());
        }

        /// <summary>
        /// Binds one slot: the sprite is visible when icon is non-empty and the label is visible
        /// when text is non-empty. For example, icon "icon_heal_small" with empty text gives true
        /// for the sprite and false for the label. The name and text writes use the same non-empty
        /// test as their condition.
        /// </summary>
        private void BindFact(BindingRepository bindings, IObservableValue<bool> visibility, ILogicSprite sprite, string icon, ILogicLabel label, string text)
        {
            
            // icon and text are captured by the lambdas, so the values fixed at this call are the
            // ones the bindings use later.
            bindings.Bind(visibility, sprite.Visible(), a => !string.IsNullOrEmpty(icon));
            bindings.Bind(visibility, label.Visible(), a => !string.IsNullOrEmpty(text));
            bindings.ConditionalBind(visibility, v => sprite.SpriteName = icon, a => !string.IsNullOrEmpty(icon));
            bindings.ConditionalBind(visibility, v => label.Text = text, a => !string.IsNullOrEmpty(text));
            // MakePixelPerfect is bound whether or not the slot has an icon.
            bindings.Bind(visibility, _ => sprite.MakePixelPerfect());
        }

        /// <summary>
        /// The header key is translated once, at call time, rather than through a converter as in
        /// SetSkillData.
        /// </summary>
        public void SetFactionData()
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Faction"), Header.Text());

            BindEmptyFacts();

            mBindings.Initialize();
        }

        public void SetShellDescriptionData(ISkillContentViewModel skill)
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Description"), Header.Text());            
            BindEmptyFacts();
            mBindings.Initialize();
        }

        /// <summary>
        /// Fills only the first slot, with the aether icon and the translated cost line; the other
        /// three slots are emptied.
        /// </summary>
        public void SetShellCostData(int costs)
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Costs"), Header.Text());

            // costs is formatted with InvariantCulture, so the number string does not depend on
            // the device culture; for example 25 is passed as "25" to the InfoScreen_ShellCosts
            // translation.
            BindFact(mBindings, mVisibility, Icon01, "icon_aether_small", Icon01Text, LocalizationManager.Instance.TranslateText("InfoScreen_ShellCosts", costs.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            BindFact(mBindings, mVisibility, Icon02, string.Empty, Icon02Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon03, string.Empty, Icon03Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon04, string.Empty, Icon04Text, string.Empty);

            mBindings.Initialize();
        }

        public void SetShellCategoryData()
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Category"), Header.Text());

            BindEmptyFacts();

            mBindings.Initialize();
        }

        /// <summary>
        /// Binds the translated role header and leaves all four slots empty.
        /// </summary>
        public void SetAttributesData(int hitpoints, int movementRange)
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Role"), Header.Text());

            BindEmptyFacts();

            mBindings.Initialize();
        }

        /// <summary>
        /// Fills only the first slot, with the heal icon and the translated health line; hitpoints
        /// is formatted with InvariantCulture, so 120 becomes "120".
        /// </summary>
        public void SetAttributesData(int hitpoints)
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Role"), Header.Text());
            BindFact(mBindings, mVisibility, Icon01, "icon_heal_small", Icon01Text, LocalizationManager.Instance.TranslateText("InfoScreen_ShipHealth", hitpoints.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            BindFact(mBindings, mVisibility, Icon02, string.Empty, Icon02Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon03, string.Empty, Icon03Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon04, string.Empty, Icon04Text, string.Empty);

            mBindings.Initialize();
        }

        public void SetTacticsData()
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Tactics"), Header.Text());

            BindEmptyFacts();

            mBindings.Initialize();
        }

        public void SetStoryData()
        {
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("InfoHeaderPanel_Story"), Header.Text());

            BindEmptyFacts();

            mBindings.Initialize();
        }

        /// <summary>
        /// Empty icon and text make every visibility converter return false, which hides all four
        /// sprites and labels.
        /// </summary>
        private void BindEmptyFacts()
        {
            BindFact(mBindings, mVisibility, Icon01, string.Empty, Icon01Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon02, string.Empty, Icon02Text, string.Empty);
            BindFact(mBindings, mVisibility, Icon03, string.Empty, Icon03Text, string.Empty);
            // Icon04 is bound last; the slots follow the same 1-to-4 order used in the fact
            // arrays.
            BindFact(mBindings, mVisibility, Icon04, string.Empty, Icon04Text, string.Empty);
        }
    }
}
