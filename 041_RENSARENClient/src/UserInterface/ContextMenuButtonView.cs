/*
 * Typed wrapper around a context menu button. It either wraps the CodeAccess of an existing
 * instance or, with no argument, instantiates the ContextMenuButton prefab from Resources and
 * wraps that. The button, text, image, event handlers, armor text and its two RectTransforms are
 * each fetched by name on every read.
 */
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;

namespace RENSAREN.Client.UserInterface
{
	public class ContextMenuButtonView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
	{
		private Codify.CodeAccess mCodeAccess;
		public ContextMenuButtonView(GameObject instance)
		{
			mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
		}

		/// <summary>
		/// Every call loads and instantiates a new copy of the prefab. If the path does not
		/// resolve, Resources.Load returns null and the instantiate fails, so the path must match
		/// the asset's place under a Resources folder.
		/// </summary>
		public ContextMenuButtonView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/ContextMenu/ContextMenuButton"))) { }

		public GameObject gameObject { get {
			return mCodeAccess.gameObject;
		}}

		public Button Button { get {
			return mCodeAccess.GetComponent<Button>("Button");
		}}

		public ITextMeshProUGUIAccess Text { get {
			return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
		}}

		public Image Image { get {
			return mCodeAccess.GetComponent<Image>("Image");
		}}

		public UIEventHandlers UIEventHandlers { get {
			return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
		}}

		public ITextMeshProUGUIAccess ArmorText { get {
			return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ArmorText");
		}}

		public RectTransform ArmorTextObject { get {
			return mCodeAccess.GetComponent<RectTransform>("ArmorTextObject");
		}}

		public RectTransform ArmorImageObject { get {
			return mCodeAccess.GetComponent<RectTransform>("ArmorImageObject");
		}}

	}
}
