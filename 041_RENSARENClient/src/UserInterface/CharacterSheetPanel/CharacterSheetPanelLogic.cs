/*
 * Fills a combat character sheet with the stats and two skills of the character currently shown in
 * a mission. The constructor loads the panel prefab and wraps its name, stat and pattern labels,
 * its pattern icon, and two tables. InitializeLogicClass puts a header sub-panel and an icon-text
 * sub-panel into each table. SetData binds the panel's visibility to a user flag and the spawn
 * selection. It also rebinds the labels and skill sub-panels each time the shown character
 * changes. The sub-panels must exist before that callback runs, so InitializeLogicClass has to
 * come first.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.InfoHeaderPanel;
using RENSAREN.Client.UserInterface.InfoIconTextPanel;
using RENSAREN.Client.UserInterface.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.CharacterSheetPanel
{
  public class CharacterSheetPanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.CharacterSheetPanel.ICharacterSheetPanel
  {
    #region Properties
    /// <summary>
    /// These four sub-panels are null until InitializeLogicClass runs, and ShowSkillData relies on
    /// them being set.
    /// </summary>
    private InfoHeaderPanelLogic mSuperSkillHeader;
    private InfoIconTextPanelLogic mSuperSkillIconText;
    private InfoHeaderPanelLogic mUltiSkillHeader;
    private InfoIconTextPanelLogic mUltiSkillIconText;
    /// <summary>
    /// Holds the visibility binding and the character binding that SetData registers, and is
    /// released in Dispose.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel CharacterSheetPanel { get; private set; }
    public ILogicTable SuperSkillTable { get; private set; }
    public ILogicTable UltiSkillTable { get; private set; }
    public ILogicLabel TextDamage { get; private set; }
    public ILogicLabel TextHealth { get; private set; }
    public ILogicLabel TextMovement { get; private set; }
    public ILogicLabel TextName { get; private set; }
    public ILogicSprite IconPattern { get; private set; }
    public ILogicLabel TextPattern { get; private set; }
    #endregion

    #region Logic
    public CharacterSheetPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/CharacterSheetPanel", source)
    {
      CreateLogicInstances();
    }


    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      #region ILogicPanel
      // Root element
      CharacterSheetPanel = new LogicPanel(null, "/CharacterSheetPanel/CharacterSheetPanel");

      // Only the root is exposed through Panel; the tables, labels and sprite go into
      // LogicElementList and the root's Children.
      Panel = CharacterSheetPanel;

      #endregion
      #region ILogicTable
      SuperSkillTable = new LogicTable(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/SuperSkillTable");
      LogicElementList.Add(SuperSkillTable);
      CharacterSheetPanel.Children.Add(SuperSkillTable);
      #endregion
      #region ILogicTable
      UltiSkillTable = new LogicTable(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/UltiSkillTable");
      LogicElementList.Add(UltiSkillTable);
      CharacterSheetPanel.Children.Add(UltiSkillTable);
      #endregion
      #region ILogicLabel
      TextDamage = new LogicLabel(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/DamageGroup/TextDamage");
      LogicElementList.Add(TextDamage);
      CharacterSheetPanel.Children.Add(TextDamage);
      #endregion
      #region ILogicLabel
      TextHealth = new LogicLabel(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/HealthGroup/TextHealth");
      LogicElementList.Add(TextHealth);
      CharacterSheetPanel.Children.Add(TextHealth);
      #endregion
      #region ILogicLabel
      TextMovement = new LogicLabel(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/MovementGroup/TextMovement");
      LogicElementList.Add(TextMovement);
      CharacterSheetPanel.Children.Add(TextMovement);
      #endregion
      #region ILogicLabel
      TextName = new LogicLabel(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/NameGroup/TextName");
      LogicElementList.Add(TextName);
      CharacterSheetPanel.Children.Add(TextName);
      #endregion
      #region ILogicSprite
      IconPattern = new LogicSprite(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/PatternGroup/IconPattern");
      LogicElementList.Add(IconPattern);
      CharacterSheetPanel.Children.Add(IconPattern);
      #endregion
      #region ILogicLabel
      TextPattern = new LogicLabel(CharacterSheetPanel, "/CharacterSheetPanel/ScaleGroup/Content/CharacterSkillGroup/PatternGroup/TextPattern");
      LogicElementList.Add(TextPattern);
      CharacterSheetPanel.Children.Add(TextPattern);
      #endregion
    }

    public override void Dispose()
    {
      mBindings.Dispose();
      base.Dispose();
    }

    protected override void InitializeLogicClass()
    {
      // The sub-panels sit one depth above the sheet. For example, a sheet at depth 5 gives them
      // depth 6.
      int newDepth = CharacterSheetPanel.Depth + 1;

      mSuperSkillHeader = new InfoHeaderPanelLogic(null);
      mSuperSkillIconText = new InfoIconTextPanelLogic(null);
      // Each table gets its header first and its icon-text panel second, and Reposition then lays
      // them out in that order.
      SuperSkillTable.Add(mSuperSkillHeader);
      SuperSkillTable.Add(mSuperSkillIconText);
      SuperSkillTable.Reposition();
      // Depth is set after Reposition, so the layout pass does not depend on it.
      mSuperSkillHeader.Panel.Depth = newDepth;
      mSuperSkillIconText.Panel.Depth = newDepth;

      mUltiSkillHeader = new InfoHeaderPanelLogic(null);
      mUltiSkillIconText = new InfoIconTextPanelLogic(null);
      UltiSkillTable.Add(mUltiSkillHeader);
      UltiSkillTable.Add(mUltiSkillIconText);
      UltiSkillTable.Reposition();
      mUltiSkillHeader.Panel.Depth = newDepth;
      mUltiSkillIconText.Panel.Depth = newDepth;
    }

    public void SetData(IMissionViewModel viewModel, ObservableBool userRequestedShow)
    {
      // OnCharacterChanged runs only for a non-null shown character. It receives the character
      // together with a BindingRepository for that character's own bindings.
      mBindings.BindHierarchicalNotNull(viewModel.CharacterSelection.ShownCharacter, OnCharacterChanged);
      // The sheet is visible when the user asked for it or when a spawn is selected. User false
      // with spawn null hides it; user false with any spawn set shows it.
      mBindings.MultiBind(userRequestedShow, viewModel.SpawnSelection, CharacterSheetPanel.Visible(), (user, spawn) => user || spawn != null);
      mBindings.Initialize();
    }

    private void OnCharacterChanged(ICharacterViewModel shownCharacter, BindingRepository bindings)
    {
      // The name is bound once and passed through the localization manager, so the label shows the
      // translated text instead of the raw value.
      bindings.BindOnce(
      shownCharacter.Name,
      TextName.Text(),
      v => LocalizationManager.Instance.TranslateText(v));

      // Health, movement, damage, critical damage and attack range are read as current values when
      // the character changes and are passed on as plain values. The last value goes to the
      // pattern label.
      bindings.BindInfoCharacterSheet(shownCharacter.MaxHealth.Value, TextHealth, shownCharacter.MovementRange.Value, TextMovement, shownCharacter.NormalSkill.Damage.Value, shownCharacter.NormalSkill.CriticalDamage.Value, TextDamage, shownCharacter.NormalSkill.AttackRange.Value, TextPattern);
      // The super and ultimate skills each go to their own header and icon-text pair, in the
      // matching table.
      ShowSkillData(shownCharacter.SuperSkill, mSuperSkillHeader, mSuperSkillIconText);
      ShowSkillData(shownCharacter.UltimateSkill, mUltiSkillHeader, mUltiSkillIconText);
    }

    private void ShowSkillData(ISkillViewModel skill, InfoHeaderPanelLogic skillHeader, InfoIconTextPanelLogic skillIconText)
    {
      // Both sub-panels receive the same skill object, so the header and the icon-text panel
      // always describe one skill.
      skillHeader.SetSkillData(skill);
      skillIconText.SetSkillData(skill);
    }

    #endregion
  }
}
