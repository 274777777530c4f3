/*
 * Builds the logic-side wrappers for a combat settings dialog stored in an asset bundle. The
 * constructor hands the prefab path and bundle to the base class, then CreateLogicInstances
 * creates one wrapper per UI element, each located by a slash-separated hierarchy path. Every
 * element except the root panel is added both to LogicElementList and to the root panel's
 * Children, so the two collections hold the same 27 elements in the same order. The root is stored
 * in Panel instead. Although the paths nest elements under cancel, OK, title, sound and music
 * groups, every wrapper takes the root panel as its parent, so the logic tree is one level deep.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.CombatSettingsDialogPanel;

namespace RENSAREN.Client.UserInterface.CombatSettingsDialogPanel
{
    /// <summary>
    /// The interface is met by exposing each wrapper as a property with a private setter, so only
    /// CreateLogicInstances assigns them after construction.
    /// </summary>
    public class CombatSettingsDialogPanelLogic : AParsedUserInterfaceBase, ICombatSettingsDialogPanel
    {
        /// <summary>
        /// The root wrapper, created with a null parent; it is reached through Panel and this
        /// property, not through LogicElementList.
        /// </summary>
        public ILogicPanel CombatSettingsDialogPanel { get; private set; }
        public ILogicGameObject CancelScaleGroup { get; private set; }
        public ILogicSprite CancelBorder { get; private set; }
        public ILogicImageButton CancelButton { get; private set; }
        public ILogicSprite CancelHover { get; private set; }
        public ILogicSprite CancelShadow { get; private set; }
        public ILogicLabel SoundText { get; private set; }
        public ILogicCheckbox ToggleSoundButton { get; private set; }
        /// <summary>
        /// The sound off and on groups each own a hover sprite and a label; this class only wraps
        /// them and sets no visibility between the two.
        /// </summary>
        public ILogicGameObject ToggleSoundOffGroup { get; private set; }
        public ILogicSprite SoundOffHover { get; private set; }
        public ILogicLabel SoundOffLabel { get; private set; }
        public ILogicGameObject ToggleSoundOnGroup { get; private set; }
        public ILogicSprite SoundOnHover { get; private set; }
        public ILogicLabel SoundOnLabel { get; private set; }
        public ILogicGameObject OKScaleGroup { get; private set; }
        public ILogicSprite OkBorder { get; private set; }
        public ILogicImageButton OkButton { get; private set; }
        public ILogicSprite OkHover { get; private set; }
        public ILogicSprite OkShadow { get; private set; }
        public ILogicLabel Title { get; private set; }
        public ILogicLabel MusicText { get; private set; }
        public ILogicCheckbox ToggleMusicButton { get; private set; }
        public ILogicGameObject ToggleMusicOffGroup { get; private set; }
        public ILogicSprite MusicOffHover { get; private set; }
        public ILogicLabel MusicOffLabel { get; private set; }
        public ILogicGameObject ToggleMusicOnGroup { get; private set; }
        public ILogicSprite MusicOnHover { get; private set; }
        public ILogicLabel MusicOnLabel { get; private set; }
        /// <summary>
        /// The base constructor runs before this body, so every property here is still null until
        /// the base constructor has returned and CreateLogicInstances has run.
        /// </summary>
        public CombatSettingsDialogPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/CombatSettingsDialogPanel", source)
        {

            CreateLogicInstances();
        }

        /// <summary>
        /// Element creation follows one fixed pattern: construct the wrapper with the root as
        /// parent and its hierarchy path, then add it to LogicElementList, then to the root's
        /// Children.
        /// </summary>
        private void CreateLogicInstances()
        {
            // A fresh list is assigned, so a second call would drop the entries collected by an
            // earlier call rather than appending duplicates.
            LogicElementList = new List<ILogicElement>();


            // The path starts with the prefab's root name, which also appears as the last segment
            // of the asset path given to the base constructor.
            CombatSettingsDialogPanel = new LogicPanel(null, "/CombatSettingsDialogPanel/CombatSettingsDialogPanel");
            // The root must exist before any child below, because every child constructor and
            // every Children.Add call goes through this reference.
            this.Panel = CombatSettingsDialogPanel;

            
            // Group objects are wrapped as plain game objects, and the elements under them are
            // still attached to the root's Children, not to the group's.
            CancelScaleGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/CancelScaleGroup");
            LogicElementList.Add(CancelScaleGroup);
            CombatSettingsDialogPanel.Children.Add(CancelScaleGroup);


            // The path places the border inside CancelScaleGroup, while the parent argument is the
            // root panel, not the CancelScaleGroup wrapper.
            CancelBorder = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/CancelScaleGroup/CancelBorder");
            LogicElementList.Add(CancelBorder);
            CombatSettingsDialogPanel.Children.Add(CancelBorder);

            
            // The cancel control is an image button with border, hover and shadow sprites as
            // siblings in the same scale group.
            CancelButton = new LogicImageButton(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/CancelScaleGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            CombatSettingsDialogPanel.Children.Add(CancelButton);

            
            CancelHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/CancelScaleGroup/CancelHover");
            LogicElementList.Add(CancelHover);
            CombatSettingsDialogPanel.Children.Add(CancelHover);

            
            CancelShadow = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/CancelScaleGroup/CancelShadow");
            LogicElementList.Add(CancelShadow);
            CombatSettingsDialogPanel.Children.Add(CancelShadow);

            
            // The label and checkbox sit directly in ToggleSoundGroup, while the off and on
            // visuals each sit one level deeper in their own group.
            SoundText = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/SoundText");
            LogicElementList.Add(SoundText);
            CombatSettingsDialogPanel.Children.Add(SoundText);

            
            // Sound is a checkbox, so its state is a two-way value rather than a click action like
            // the cancel and OK buttons.
            ToggleSoundButton = new LogicCheckbox(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundButton");
            LogicElementList.Add(ToggleSoundButton);
            CombatSettingsDialogPanel.Children.Add(ToggleSoundButton);

            
            ToggleSoundOffGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOffGroup");
            LogicElementList.Add(ToggleSoundOffGroup);
            CombatSettingsDialogPanel.Children.Add(ToggleSoundOffGroup);


            // This hover sprite belongs to the off group path; its counterpart in the on group is
            // created a few steps below.
            SoundOffHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOffGroup/SoundOffHover");
            LogicElementList.Add(SoundOffHover);
            CombatSettingsDialogPanel.Children.Add(SoundOffHover);

            
            SoundOffLabel = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOffGroup/SoundOffLabel");
            LogicElementList.Add(SoundOffLabel);
            CombatSettingsDialogPanel.Children.Add(SoundOffLabel);

            
            ToggleSoundOnGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOnGroup");
            LogicElementList.Add(ToggleSoundOnGroup);
            CombatSettingsDialogPanel.Children.Add(ToggleSoundOnGroup);


            SoundOnHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOnGroup/SoundOnHover");
            LogicElementList.Add(SoundOnHover);
            CombatSettingsDialogPanel.Children.Add(SoundOnHover);

            
            SoundOnLabel = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleSoundGroup/ToggleSoundOnGroup/SoundOnLabel");
            LogicElementList.Add(SoundOnLabel);
            CombatSettingsDialogPanel.Children.Add(SoundOnLabel);

            
            // The OK block repeats the cancel block in the same order: scale group, border,
            // button, hover, shadow.
            OKScaleGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/OKScaleGroup");
            LogicElementList.Add(OKScaleGroup);
            CombatSettingsDialogPanel.Children.Add(OKScaleGroup);


            OkBorder = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/OKScaleGroup/OkBorder");
            LogicElementList.Add(OkBorder);
            CombatSettingsDialogPanel.Children.Add(OkBorder);

            
            OkButton = new LogicImageButton(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/OKScaleGroup/OkButton");
            LogicElementList.Add(OkButton);
            CombatSettingsDialogPanel.Children.Add(OkButton);

            
            OkHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/OKScaleGroup/OkHover");
            LogicElementList.Add(OkHover);
            CombatSettingsDialogPanel.Children.Add(OkHover);

            
            OkShadow = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/OKScaleGroup/OkShadow");
            LogicElementList.Add(OkShadow);
            CombatSettingsDialogPanel.Children.Add(OkShadow);

            
            // The title is the only element taken from TitleGroup, and TitleGroup itself, like
            // ToggleSoundGroup and ToggleMusicGroup, gets no wrapper here.
            Title = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            CombatSettingsDialogPanel.Children.Add(Title);

            
            // The music block mirrors the sound block element for element and in the same order,
            // so the two toggles line up in LogicElementList.
            MusicText = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/MusicText");
            LogicElementList.Add(MusicText);
            CombatSettingsDialogPanel.Children.Add(MusicText);

            
            ToggleMusicButton = new LogicCheckbox(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicButton");
            LogicElementList.Add(ToggleMusicButton);
            CombatSettingsDialogPanel.Children.Add(ToggleMusicButton);

            
            ToggleMusicOffGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOffGroup");
            LogicElementList.Add(ToggleMusicOffGroup);
            CombatSettingsDialogPanel.Children.Add(ToggleMusicOffGroup);


            MusicOffHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOffGroup/MusicOffHover");
            LogicElementList.Add(MusicOffHover);
            CombatSettingsDialogPanel.Children.Add(MusicOffHover);

            
            MusicOffLabel = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOffGroup/MusicOffLabel");
            LogicElementList.Add(MusicOffLabel);
            CombatSettingsDialogPanel.Children.Add(MusicOffLabel);

            
            // The on group follows the off group, matching the sound toggle's order.
            ToggleMusicOnGroup = new LogicGameObject(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOnGroup");
            LogicElementList.Add(ToggleMusicOnGroup);
            CombatSettingsDialogPanel.Children.Add(ToggleMusicOnGroup);


            MusicOnHover = new LogicSprite(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOnGroup/MusicOnHover");
            LogicElementList.Add(MusicOnHover);
            CombatSettingsDialogPanel.Children.Add(MusicOnHover);

            
            MusicOnLabel = new LogicLabel(CombatSettingsDialogPanel, "/CombatSettingsDialogPanel/ToggleMusicGroup/ToggleMusicOnGroup/MusicOnLabel");
            LogicElementList.Add(MusicOnLabel);
            CombatSettingsDialogPanel.Children.Add(MusicOnLabel);

        }
        /// <summary>
        /// No extra setup happens here; the panel's behaviour depends only on the elements created
        /// in CreateLogicInstances.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }
    }
}
