/*
 * Drives a character-selection panel with two popup lists. Both lists get a leading placeholder
 * entry and then the same agent templates, read from the static data. The AssetBundle constructor
 * builds the logic element tree against the prefab path. The second constructor chains to it with
 * a null source, then stores the static data and mission instance that InitializeLogicClass and
 * the selection handlers read. A pick on the left targets the active entity itself, and a pick on
 * the right targets the first other visual entity; both then call ActivateReplaceCharacterSkill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.Internal;
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using CompositeExtensions = Dalvevio.Core.Compatibility.CompositeExtensions;

namespace RENSAREN.Client.UserInterface.CharacterSelectionUI
{
    public partial class CharacterSelectionUILogic : AParsedUserInterfaceBase, IUserInterfaceElement, IDisposable
    {
        /// <summary>
        /// Keyed static data; InitializeLogicClass reads only its "agent" entry, so that key must
        /// be present whenever initialization runs.
        /// </summary>
        private readonly IDictionary<string, IComposite> mStaticData;
        /// <summary>
        /// Supplies the world scene whose selection and visual entities both handlers inspect on
        /// every selection change.
        /// </summary>
        private readonly Interfaces.Mission.IMissionInstance mMissionInstance;

        
        public ILogicPanel CharacterSelectionUI { get; private set; }
        
        public ILogicPopupList PopupListLeft { get; private set; }
        public ILogicPopupList PopupListRight { get; private set; }

        public CharacterSelectionUILogic(AssetBundle source)
            : base("GUI/Prefabs/CharacterSelectionUi", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each element goes into LogicElementList, and each popup also into the panel's Children;
        /// the popup paths are nested under /CharacterSelectionUI so they sit inside the root
        /// panel, which has no parent.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            CharacterSelectionUI = new LogicPanel(null, "/CharacterSelectionUI");
            LogicElementList.Add(CharacterSelectionUI);

            PopupListLeft = new LogicPopupList(CharacterSelectionUI, "/CharacterSelectionUI/PopupListLeft");
            LogicElementList.Add(PopupListLeft);
            CharacterSelectionUI.Children.Add(PopupListLeft);
            PopupListRight = new LogicPopupList(CharacterSelectionUI, "/CharacterSelectionUI/PopupListRight");
            LogicElementList.Add(PopupListRight);
            CharacterSelectionUI.Children.Add(PopupListRight);
        }
        
        /// <summary>
        /// Chaining to this(null) builds the element tree with a null asset bundle before these
        /// fields are assigned, so CreateLogicInstances must not read mStaticData or
        /// mMissionInstance.
        /// </summary>
        public CharacterSelectionUILogic(IDictionary<string, IComposite> staticData, Interfaces.Mission.IMissionInstance missionInstance)
            : this(null)
        {
            mStaticData = staticData;
            mMissionInstance = missionInstance;
        }

        protected override void InitializeLogicClass()
        {
            // Handlers are attached before the lists are filled; the templates come from the
            // AgentData component of the "agent" entry, through its CharacterData's AgentTemplate
            // components.
            RegisterEvents();
            PopulateList(mStaticData["agent"].SingleComponent<ServerClientCommons.Interfaces.Gameworld.AgentData>().CharacterData.GetComponents<ServerClientCommons.Interfaces.GameLogic.AgentTemplate>());
        }
        
        private void RegisterEvents()
        {
            PopupListLeft.OnSelectionChanged += OnSelectionChangedLeft;
            PopupListRight.OnSelectionChanged += OnSelectionChangedRight;
        }

        private void UnregisterEvents()
        {
            PopupListLeft.OnSelectionChanged -= OnSelectionChangedLeft;
            PopupListRight.OnSelectionChanged -= OnSelectionChangedRight;
        }
        
        private void OnSelectionChangedLeft(object sender, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.SelectionChangedEventArgs e)
        {
            var selectedAgentTemplate = PopupListLeft.GetSelectedItem<ServerClientCommons.Interfaces.GameLogic.AgentTemplate>();
            // The "Select Agent" placeholder carries a null item, so choosing it is a no-op.
            if (selectedAgentTemplate == null)
            {
                return;
            }

            var scene = mMissionInstance.World.Scene;

            if (scene.Selection.ActiveEntity == null)
            {
                return;
            }
            
            // Both ID arguments are the active entity, so a left-hand pick targets the selected
            // character itself; the trailing collection is empty.
            ActivateReplaceCharacterSkill(scene.Selection.ActiveEntity.ID, scene.Selection.ActiveEntity.ID, selectedAgentTemplate, new List<int>());
        }

        private void OnSelectionChangedRight(object sender, Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling.SelectionChangedEventArgs e)
        {
            var selectedAgentTemplate = PopupListRight.GetSelectedItem<ServerClientCommons.Interfaces.GameLogic.AgentTemplate>();
            if (selectedAgentTemplate == null)
            {
                return;
            }
            var scene = mMissionInstance.World.Scene;

            if (scene.Selection.ActiveEntity == null)
            {
                return;
            }

            // The enemy is the first visual entity whose ID differs from the active one, so this
            // assumes the scene holds exactly one other agent worth replacing; with none,
            // FirstOrDefault yields null and the choice is ignored.
            var enemy = scene.VisualEntityManager.FirstOrDefaultAotCompatible(agent => agent.ID != scene.Selection.ActiveEntity.ID);
            if (enemy == null)
            {
                return;
            }
            // The source is the active entity and the target is the enemy found above; the int
            // argument is an empty array, where the left handler passes an empty List.
            ActivateReplaceCharacterSkill(scene.Selection.ActiveEntity.ID, enemy.ID, selectedAgentTemplate, new int[0]);
        }

        private void PopulateList(IEnumerable<ServerClientCommons.Interfaces.GameLogic.AgentTemplate> agentTemplates)
        {
            // Placeholders are added first with a null item, which is why GetSelectedItem yields
            // null and the handlers return early when one is chosen.
            PopupListLeft.Add("Select Agent", null);
            PopupListRight.Add("Select Enemy", null);
            
            // Every template is added to both lists under its InternalName, so the two lists offer
            // the same choices in the same order after their placeholders.
            agentTemplates.Apply(AddAgentToList);
        }
        
        private void AddAgentToList(ServerClientCommons.Interfaces.GameLogic.AgentTemplate agent)
        {
            PopupListLeft.Add(agent.InternalName, agent);
            PopupListRight.Add(agent.InternalName, agent);
        }
        
        /// <summary>
        /// The base class is disposed first, then the two handlers are removed from the popup
        /// lists.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            UnregisterEvents();
        }

        
        /// <summary>
        /// Locking only hides the panel and Restore only shows it again; no other state changes.
        /// </summary>
        public void Lock()
        {
            Hide();
        }

        public void Restore()
        {
            Show();
        }
    }
}
