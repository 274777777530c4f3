/*
 * Resizes a game object's BoxCollider to fit the bounds of its NGUI widgets. This happens either
 * at once or, through a coroutine, after a 0.15 second delay.
 */
using System.Collections;

using UnityEngine;

using Dalvevio.Unity.NGUI.Internal;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	public class ConnectionComponentUtilities
	{
		const float UPDATE_COLLIDER_DELAY = .15f;

		public static void UpdateWidgetCollider(GameObject target, bool updateWidth, bool updateHeight)
		{
			var boxCollider = target.GetComponent<BoxCollider>();
			if (boxCollider != null)
			{
				GameObject go = boxCollider.gameObject;
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, false);

				// Each axis takes the widget bounds only when its flag is set, and otherwise keeps
				// the collider's value. The z centre is kept, but the z size is always set to 0.
				float centerX = updateWidth ? b.center.x : boxCollider.center.x;
				float centerY = updateHeight ? b.center.y : boxCollider.center.y;
				boxCollider.center = new Vector3(centerX, centerY, boxCollider.center.z);

				float sizeX = updateWidth ? b.size.x : boxCollider.size.x;
				float sizeY = updateHeight ? b.size.y : boxCollider.size.y;
				boxCollider.size = new Vector3(sizeX, sizeY, 0f);
			}
		}

		/// <summary>
		/// Must be run through StartCoroutine. Calling it alone does nothing until the enumerator
		/// is advanced.
		/// </summary>
		public static IEnumerator UpdateCollider(GameObject target, bool colliderScaleX, bool colliderScaleY)
		{
			yield return new WaitForSeconds(UPDATE_COLLIDER_DELAY);

			UpdateWidgetCollider(target, colliderScaleX, colliderScaleY);
		}
	}
}
