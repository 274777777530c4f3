/*
 * Wraps a context menu instance and exposes its UI navigation component, its ContextMenu component
 * and its UIRectAnchor. Each of these is fetched by name through the CodeAccess when read. With no
 * argument, a new copy of the ContextMenu prefab is loaded from Resources and instantiated.
 */
using RENSAREN.UnityCommons.Input.UINavigation;
using UnityEngine;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;
using ContextMenu = RENSAREN.UnityCommons.Input.UINavigation.ContextMenu;

namespace RENSAREN.Client.UserInterface
{
	public class ContextMenuView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
	{
		private Codify.CodeAccess mCodeAccess;
		public ContextMenuView(GameObject instance)
		{
			mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
		}

		/// <summary>
		/// Each call creates another instance in the active scene, and nothing in this class
		/// destroys it.
		/// </summary>
		public ContextMenuView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/ContextMenu/ContextMenu"))) { }

		public GameObject gameObject { get {
			return mCodeAccess.gameObject;
		}}

		public ContextMenuUiNavigationComponent ContextMenuUiNavigationComponent { get {
			return mCodeAccess.GetComponent<ContextMenuUiNavigationComponent>("ContextMenuUiNavigationComponent");
		}}

		public ContextMenu ContextMenu { get {
			return mCodeAccess.GetComponent<ContextMenu>("ContextMenu");
		}}

		public UIRectAnchor UIRectAnchor { get {
			return mCodeAccess.GetComponent<UIRectAnchor>("UIRectAnchor");
		}}

	}
}
