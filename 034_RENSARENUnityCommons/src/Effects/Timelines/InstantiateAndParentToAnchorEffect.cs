/*
 * Timeline effect that instantiates an item, parents it under a named anchor of the effect's
 * source, and then finishes at once. A prefab named by the context's TrajectoryPrefabComponent and
 * loaded through Resources takes priority; the Item field is the fallback. The instance lives
 * until this component is destroyed.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.Timelines;

using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
	public class InstantiateAndParentToAnchorEffect : AVisualEffect
	{
		public GameObject Item;

		[UsedImplicitly]
		public string HandAnchorName = "handR";

		private GameObject mItemInstance;

		protected override void Execute()
		{
			// An empty anchor name ends the effect without creating anything.
			if(string.IsNullOrEmpty(HandAnchorName) ){
				Debug.LogError("HandAnchorName is null or empty.");
                FinishEffect();
                return;
			}

			// Cleared so the fallback below sees only an instance made in this run.
			mItemInstance = null;

			var trajectoryPrefabComponent = VisualEffectParameters.Context.Get<TrajectoryPrefabComponent>();
			if (trajectoryPrefabComponent != null)
			{
				var prefabPath = trajectoryPrefabComponent.PrefabPath;
				if (!string.IsNullOrEmpty(prefabPath))
				{
					var prefab = Resources.Load<GameObject>(prefabPath);
					if (prefab != null)
					{
						mItemInstance = Instantiate(prefab);
					}
				}
				else
				{
					Debug.Log("No prefabPath");
				}
			}

			if (mItemInstance == null)
			{
				if(Item != null){
					mItemInstance = Instantiate(Item);
				}else{
					Debug.LogError("Item is null");

					FinishEffect();
					return;
				}
			}

			if (mItemInstance != null)
			{

				// With worldPositionStays false, the instance keeps its local position, rotation
				// and scale relative to the anchor. Making it the first sibling puts it at index 1
				// of the anchor's GetComponentsInChildren result, which is the object
				// ThrowArcedEffect's UseItemInHand mode throws.
				mItemInstance.transform.SetParent(VisualEffectParameters.Source.Anchors.Get(HandAnchorName), false);
				mItemInstance.transform.SetAsFirstSibling();
			}

			FinishEffect();
		}

		/// <summary>
		/// Removes the spawned item together with this component.
		/// </summary>
		private void OnDestroy(){
			Destroy(mItemInstance);
		}
	}
}
