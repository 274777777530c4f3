/*
 * Instantiates a studio prefab loaded by path, finds its child named PrefabAnchor, and places an
 * object from a caller-supplied factory under that anchor at zero local position and identity
 * rotation. Dispose destroys the anchor's children and then the studio instance.
 * GetRenderTextureStudioPath reads a skin's studio prefab path, logging an error and falling back
 * to a default path when the skin sets none.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RENSAREN.Client.Metagameplay
{
	public class RenderTextureStudio : IRenderTextureStudio
	{
		private GameObject mGameObject;

		public GameObject PrefabAnchor { get; private set; }

		private static string GetRenderTextureStudioPath(ISkinData skinData)
		{
			var path = skinData.RenderTextureStudioPrefabPath;
			// Whitespace-only paths count as unset, the same as null or empty.
			if (path.IsNullOrWhitespace())
			{
				Logger.Error("RenderTextureStudio.RenderTextureStudio(): No RenderTextureStudioPrefabPath set in SkinData for {0} ({1}). Using Default CharacterStudio.", skinData.PrefabPath, skinData.Id);

				path = "RenderTextureStudios/CharacterStudio";
			}
			return path;
		}

		public RenderTextureStudio(IResourceLoader resourceLoader, Func<GameObject> objectCreator, string renderTextureStudioPath)
		{
			var prefabPath = renderTextureStudioPath;

			mGameObject = Object.Instantiate(resourceLoader.Load<GameObject>(prefabPath));

			// Throws InvalidOperationException when no studio instance was created.
			ValidateGameObject();
			try
			{
				// Transform.FindChild returns null when no direct child has that name, so reading
				// gameObject throws; the exception is logged and rethrown, ending construction.
				PrefabAnchor = mGameObject.transform.FindChild("PrefabAnchor").gameObject;
			}
			catch(Exception e)
			{
				Logger.Error("RenderTextureStudioPrefabPath.RenderTextureStudioPrefabPath(): An exception occured while setting up parts of the : {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(), e.Message, e.StackTrace);
				throw;
			}
			// Must run after PrefabAnchor is set, because the created object is parented to it.
			InstantiateGameObject(objectCreator);
		}

		private void ValidateGameObject()
		{
			if (mGameObject == null)
			{
				throw new InvalidOperationException("RenderTextureStudioPrefabPath.ClearAnchor(): RenderTextureStudioPrefabPath has no Gameobject.");
			}
		}

		private void InstantiateGameObject(Func<GameObject> objectCreator)
		{
			try
			{
				var gameObject = objectCreator();
				// Assigning parent keeps the object's world position, so the local position and
				// rotation are reset afterwards to put it exactly at the anchor.
				gameObject.transform.parent = PrefabAnchor.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;

			}
			catch (Exception e)
			{
				Logger.Warning("RenderTextureStudioController.InstantiateGameObject(): An exception occured while instantiating GameObject: {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(), e.Message, e.StackTrace);
				throw;
			}
		}

		public void Dispose()
		{
			// Anchor children go first, then the studio root; fields are nulled so that a second
			// Dispose does nothing further.
			ClearAnchor();

			if (mGameObject != null)
			{
				Object.Destroy(mGameObject);

				mGameObject = null;
				PrefabAnchor = null;
			}
		}

		private void ClearAnchor()
		{
			if (PrefabAnchor != null)
			{
				// Children are copied into a list before the destroy loop, so the loop does not
				// walk the live transform hierarchy.
				var gameObjects = PrefabAnchor.transform.Cast<Transform>().Select(child => child.gameObject).ToList();
				gameObjects.Apply(Object.Destroy);
			}
		}
	}
}
