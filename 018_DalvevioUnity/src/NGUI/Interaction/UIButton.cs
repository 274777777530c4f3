using UnityEngine;

namespace Dalvevio.Unity.NGUI.Interaction
{
	/// <summary>
	/// A clickable widget. The button is hit through its collider, so disabling it switches the
	/// collider off and it takes no more clicks until it is enabled again.
	/// </summary>
	public class UIButton : MonoBehaviour
	{
		private bool mIsEnabled = true;

		public bool isEnabled
		{
			get { return mIsEnabled; }
			set
			{
				mIsEnabled = value;
				Collider buttonCollider = GetComponent<Collider>();
				if (buttonCollider != null)
				{
					buttonCollider.enabled = value;
				}
			}
		}
	}
}
