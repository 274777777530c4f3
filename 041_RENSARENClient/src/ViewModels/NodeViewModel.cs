namespace RENSAREN.Client.ViewModels
{
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
    using Dalvevio.Unity.ResourceLoading;

    using RENSAREN.UnityCommons.Gameplay;
    using RENSAREN.Client.UserInterface.ViewModels.Common;

    using Dalvevio.Unity.NGUI.DataBinding;

    using Visualization;
    using UnityEngine;

    /// <summary>
    /// Binding class for Node UI.
    /// </summary>
    public class NodeViewModel : INodeViewModel
    {
        /// <summary>
        /// Instance reference to the Entity model.
        /// </summary>
        public Entity Entity { get; private set; }

        /// <summary>
        /// Path of the icon.
        /// </summary>
        public string IconPath { get; private set; }

        /// <summary>
        /// Name of the Node.
        /// </summary>
        public string ItemName { get; private set; }

        /// <summary>
        /// Description of the Node
        /// </summary>
        public string NodeDescription { get; private set; }

        /// <summary>
        /// Indicates whether the item occupies two slots.
        /// </summary>
        public bool IsTwoSlotItem { get; private set; }

        /// <summary>
        /// indicator variable for the state of the node. Updated by the mBindingRepository.
        /// </summary>
        public bool IsLocked { get; private set; }

        /// <summary>
        /// indicator variable for the state of the node. Updated by the mBindingRepository.
        /// </summary>
        public bool IsHidden { get; private set; }

        /// <summary>
        /// indicator variable for the state of the node. Updated by the mBindingRepository.
        /// </summary>
        public bool IsReachable { get; private set; }

        /// <summary>
        /// Maximum NodeHealth. Updated by the mBindingRepository.
        /// </summary>
        public int NodeMaximumHealth { get; private set; }

        /// <summary>
        /// Current NodeHealth of the node. Updated by the mBindingRepository.
        /// </summary>
        public int NodeCurrentHealth { get; private set; }

        /// <summary>
        /// current scoutState of this Node. Updated by the mBindingRepository.
        /// </summary>
        public int ScoutStateID { get; private set; }
        
        /// <summary>
        /// Binding Repository that syncs member variables.
        /// </summary>
        private readonly BindingRepository mBindingRepository = new BindingRepository();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeEntity">VisualNode reference.</param>
        public NodeViewModel(IVisualWorldMapNodeEntity nodeEntity)
        {
            // Each binding copies the node's current value into a property and keeps it in sync
            // until Dispose.
            mBindingRepository.Bind(nodeEntity.IsLocked, value => IsLocked = value);
            mBindingRepository.Bind(nodeEntity.IsHidden, value => IsHidden = value);
            mBindingRepository.Bind(nodeEntity.IsReachable, value => IsReachable = value);

            mBindingRepository.Bind(nodeEntity.NodeMaximumHealth, value => NodeMaximumHealth = value);
            mBindingRepository.Bind(nodeEntity.NodeCurrentHealth, value => NodeCurrentHealth = value);

            mBindingRepository.Bind(nodeEntity.ScoutStateID, value => ScoutStateID = value);

            // The node name is exposed through ItemName, the member name shared with other slot
            // view models.
            mBindingRepository.Bind(nodeEntity.NodeName, value => ItemName = value);
            mBindingRepository.Bind(nodeEntity.NodeDescription, value => NodeDescription = value);

            // Must follow all Bind calls, so every binding receives its initial value.
            mBindingRepository.Initialize();
        }

        /// <summary>
        /// Disposes of the resources: Dispose the observable member variables.
        /// </summary>
        public void Dispose()
        {
            // Releases every binding, so the properties stop following the node afterwards.
            mBindingRepository.Dispose();
        }
        
        public void Update()
        {
        }
    }
}
