/*
 * Wraps one copy of the UI/GammaCorrectionScene prefab and exposes its Camera and Transform,
 * fetched by string key from the root's CodeAccess on every read.
 */
using System;
using UnityEngine;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class GammaCorrectionSceneView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public Camera Camera
		{
			get
			{
				return this.mCodeAccess.GetComponent<Camera>("Camera");
			}
		}

		public Transform Transform
		{
			get
			{
				return this.mCodeAccess.GetComponent<Transform>("Transform");
			}
		}

		public GammaCorrectionSceneView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Clones the prefab loaded from Resources and wraps the clone; if the path finds nothing,
		/// Instantiate receives null and throws.
		/// </summary>
		public GammaCorrectionSceneView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/GammaCorrectionScene")))
		{
		}
	}
}
