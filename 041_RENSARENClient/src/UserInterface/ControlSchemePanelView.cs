using System;
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the control scheme panel, which holds one anchor for the inventory scheme and one for
	/// the trading scheme.
	/// </summary>
	public class ControlSchemePanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		/// <summary>
		/// Set only by the constructor; the properties declared above it still depend on the
		/// constructor having run.
		/// </summary>
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform InventorySchemePanel
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("InventorySchemePanel");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform TradingSchemePanel
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("TradingSchemePanel");
			}
		}

		/// <summary>
		/// Creates an instance for the 'ControlSchemePanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ControlSchemePanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ControlSchemePanelView'.
		/// </summary>
		public ControlSchemePanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ControlSchemePanel"))) {}

		/// <summary>
		/// Gets the game object.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject gameObject
		{
			get
			{
				return mCodeAccess.gameObject;
			}
		}

	}

}
