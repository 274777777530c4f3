/*
 * Flips isKinematic and useGravity on this object's Rigidbody, or on every Rigidbody in it and its
 * children, either from the context menu or by setting Toggle, which Update consumes and resets.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
	[IgnoreForCoverage]
	public class ToggleRigidbody : MonoBehaviour
	{
		[Header("Trigger")] public bool Toggle;
		[Header("Settings")] public bool ToggleInChildren;

		private void Update()
		{
			if(!Toggle)
			{
				return;
			}

			ToggleRigidbodyValues();
			Toggle = false;
		}

		[ContextMenu("Toggle")]
		private void ToggleRigidbodyValues()
		{
			if(ToggleInChildren)
			{
				Rigidbody[] allRigidbodies = GetComponentsInChildren<Rigidbody>();

				foreach(Rigidbody rb in allRigidbodies)
				{
					// Each body is flipped from its own values, so mixed settings stay mixed.
					SetRigidbodyValues(rb, !rb.isKinematic, !rb.useGravity);
				}
			}
			else
			{
				Rigidbody rb = GetComponent<Rigidbody>();
				if(rb != null)
				{
					SetRigidbodyValues(rb, !rb.isKinematic, !rb.useGravity);
				}
			}
		}

		private static void SetRigidbodyValues(Rigidbody rb, bool isKinematic, bool useGravity)
		{
			rb.isKinematic = isKinematic;
			rb.useGravity = useGravity;
		}
	}
}
