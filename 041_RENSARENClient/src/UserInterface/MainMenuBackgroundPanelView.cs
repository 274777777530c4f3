/*
 * Wraps a copy of the UI/MainMenu/MainMenuBackgroundPanel prefab and exposes only its root
 * GameObject, through the CodeAccess component found on it.
 */
using System;
using UnityEngine;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class MainMenuBackgroundPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		/// <summary>
		/// Unity's GetComponent returns null when the object has no CodeAccess, so reading
		/// gameObject would then throw.
		/// </summary>
		public MainMenuBackgroundPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		public MainMenuBackgroundPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/MainMenuBackgroundPanel")))
		{
		}
	}
}
