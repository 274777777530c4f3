/*
 * Scene marker for a spawn location that exposes its editor-set data through ISpawnPoint. Grid
 * position and view direction come from the transform's x/z components. Blocked cells come from
 * child colliders, and anchors from direct children that carry an Anchor component. The trigger
 * condition is built from the editable status value condition. Additional instantiable components
 * are gathered from providers on the same GameObject on first read and cached after that.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
	[UsedImplicitly]
    [IgnoreForCoverage]
    [SelectionBase]
    public class Spawnpoint : MonoBehaviour, ISpawnPoint
    {

        private static readonly Vector3 sGridOffset = new Vector3(0.5f, 0f, 0.5f);

		[SerializeField] public EditableStatusValueCondition Condition;

		[UsedImplicitly] public int DifficultyOffset;

		[UsedImplicitly] public UniqueGameObjectIdentifier GameObjectIdentifier;

		[UsedImplicitly] public string Id;

		[UsedImplicitly] public bool IgnoreOverrideSet;

		[UsedImplicitly] public bool InteractiveObjectOverride;

		[UsedImplicitly] public bool MultiTileSpawn;

		[UsedImplicitly] public bool PlayerSpawn;

		[UsedImplicitly] public string Role;

		[UsedImplicitly] public bool RoleSpawn;

		[UsedImplicitly] public int SpawnPriority;

		[UsedImplicitly] public int Template;

		[SerializeField] public List<EditorTriggerActivity> DeathActivities = new List<EditorTriggerActivity>();

		[SerializeField] public List<EditorTriggerActivity> OnActivatedActivities = new List<EditorTriggerActivity>();

		[SerializeField] public List<EditorTriggerActivity> OnDeactivetedActivities = new List<EditorTriggerActivity>();

		[SerializeField] public List<EditorTriggerActivity> OnSpawnActivities = new List<EditorTriggerActivity>();

		private IEnumerable<IInstantiableComponent> mAddtionalComponents;

		/// <summary>
		///     World position relative to the world origin.
		/// </summary>
		/// <value>The position.</value>
		public IntVector2D Position => transform.position.ToIntVector2D_XZ();

        /// <summary>
        /// The unit forward vector is scaled by 10 before integer conversion, so a diagonal facing
        /// of about (0.71, 0.71) in x/z becomes about (7.1, 7.1) instead of staying below 1.
        /// </summary>
        public IntVector2D ViewDirection => (transform.forward * 10f).ToIntVector2D_XZ();

		public bool IsPlayerSpawn => PlayerSpawn;

		public bool IsRoleSpawn => RoleSpawn;

		public string RoleName => Role;

		public string SpawnPointId => Id;

		int ISpawnPoint.Template => Template;

		int ISpawnPoint.SpawnPriority => SpawnPriority;

		List<EditorTriggerActivity> ISpawnPoint.DeathActivities => DeathActivities;

		List<EditorTriggerActivity> ISpawnPoint.OnActivatedActivities => OnActivatedActivities;

		List<EditorTriggerActivity> ISpawnPoint.OnDeactivatedActivities => OnDeactivetedActivities;

		List<EditorTriggerActivity> ISpawnPoint.OnSpawnActivities => OnSpawnActivities;

		/// <summary>
		/// Yields an empty string when no identifier component is assigned.
		/// </summary>
		public string UniquieGameObjectIdentifier => GameObjectIdentifier != null ? GameObjectIdentifier.Id : "";

        public IntVector2D[] BlockedGridCells
        {
            get
            {
                var colliders = GetComponentsInChildren<Collider>();
                // Without colliders an empty array is returned and DetermineArea is not called.
                if (colliders == null || colliders.Length == 0)
                    return new IntVector2D[0];
                return TeamSpecificArea.DetermineArea(colliders, name).ToArray();
            }
        }

		bool ISpawnPoint.InteractiveObjectOverride => InteractiveObjectOverride;

		bool ISpawnPoint.IgnoreOverrideSet => IgnoreOverrideSet;

		StatusValueTriggerCondition ISpawnPoint.Condition
		{
			get
			{
				// A status value of 0 counts as no condition, so the spawn point reports null.
				// Otherwise each read builds a new trigger condition from the four fields.
				if (Condition == null || Condition.StatusValue == 0)
				{
					return null;
				}
				return new StatusValueTriggerCondition()
				{
					StatusValue = Condition.StatusValue,
					Treshold = Condition.Treshold,
					Comparison = Condition.Comparison,
					Target = Condition.Target
				};
			}
		}

		public Dictionary<string, Vector3D> GetAnchors()
		{
			var anchors = new Dictionary<string, Vector3D>();
			// Only direct children are checked. Dictionary.Add throws ArgumentException if two
			// anchors share an identifier.
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				var child = gameObject.transform.GetChild(i);
				var anchor = child.GetComponent<Anchor>();
				if (anchor != null)
				{
					anchors.Add(anchor.Identifier, new Vector3D(child.localPosition.x, child.localPosition.y, child.localPosition.z));
				}
			}

			return anchors;
		}

		/// <summary>
		/// With includeChildObjects set, providers on inactive children are included too.
		/// CreateComponent is called once per provider found.
		/// </summary>
		private static IEnumerable<IInstantiableComponent> GatherAdditionalComponents(GameObject owner, bool includeChildObjects = false)
		{
			var result = new List<IInstantiableComponent>();
			IAdditionalComponentProvider[] providers;
			if (includeChildObjects)
			{
				providers = owner.GetComponentsInChildren<IAdditionalComponentProvider>(true);
			}
			else
			{
				providers = owner.GetComponents<IAdditionalComponentProvider>();
			}
			result.AddRange(providers.Select(p => p.CreateComponent()));

			return result;
		}

		public IEnumerable<IInstantiableComponent> AdditionalComponents
		{
			get
			{
				// Filled on the first read from providers on this GameObject only, then reused.
				// Providers added later are not seen.
				if (mAddtionalComponents == null)
				{
					mAddtionalComponents = GatherAdditionalComponents(gameObject);
				}

				return mAddtionalComponents;
			}
        }
	}
}
