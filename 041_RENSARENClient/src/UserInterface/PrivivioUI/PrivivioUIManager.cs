/*
 * Manages the UI layers of the scene. Init must run first: it stores the root marker's object as
 * Root, rebuilds the layer list from every active layer component, then calls InitDone. Layers are
 * then found by id, or by searching an object and its parents for the nearest layer component. New
 * scene blockers are put into a layer and sent to its back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UserInterface.PrivivioUI.Components;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.PrivivioUI
{
  public class PrivivioUIManager : IUnityUIManager, IDisposable
  {
    private List<IPrivivioUILayer> mLayers = new List<IPrivivioUILayer>();

    public GameObject Root { get; private set; }
    public Action InitDone { get; set; }

    public SceneBlockerView CreateSceneBlocker(PrivivioUILayerId layerId)
    {
      return this.CreateSceneBlocker(layerId, PrivivioUIManager.DEFAULT_SCENE_BLOCKER_ALPHA);
    }

    public SceneBlockerView CreateSceneBlocker(PrivivioUILayerId layerId, float alpha)
    {
      var sceneBlockerView = new SceneBlockerView();
      // Color is a struct, so the alpha is set on a copy, which is then written back to the image.
      Color color = sceneBlockerView.Image.color;
      color.a = alpha;
      sceneBlockerView.Image.color = color;
      if (Application.platform == RuntimePlatform.XboxOne)
      {
        sceneBlockerView.Image.material = null;
        sceneBlockerView.Image.sprite = null;
      }
      // The id must match a layer found by Init; a null layer makes the next call throw.
      IPrivivioUILayer layer = this.GetLayer(layerId);
      layer.TransferObject(sceneBlockerView.gameObject);
      layer.MoveToBack(sceneBlockerView.gameObject);
      // Stretches to the root's RectTransform, so Root must have been set by a successful Init.
      sceneBlockerView.UIRectStretch.Target = this.Root.GetComponent<RectTransform>();
      return sceneBlockerView;
    }

    public SceneBlockerCutoutView CreateSceneBlockerCutout(PrivivioUILayerId layerId)
    {
      var sceneBlockerCutoutView = new SceneBlockerCutoutView();
      IPrivivioUILayer layer = this.GetLayer(layerId);
      layer.TransferObject(sceneBlockerCutoutView.gameObject);
      layer.MoveToBack(sceneBlockerCutoutView.gameObject);
      return sceneBlockerCutoutView;
    }

    public static float DEFAULT_SCENE_BLOCKER_ALPHA = 0.6f;

    public GameObject GetGameObject(string gameObjectName)
    {
      GameObject gameObject = GameObject.Find(gameObjectName);
      if (gameObject == null)
      {
        return null;
      }
      return gameObject;
    }

    public IPrivivioUILayer GetLayerOfObject(GameObject gameObject)
    {
      // GetComponentsInParent starts at the object itself and walks up, so the nearest layer
      // component wins; if there is none, the result is null.
      PrivivioUiLayerComponent goToSearch = gameObject.GetComponentsInParent<PrivivioUiLayerComponent>().FirstOrDefault();
      if (goToSearch != null)
      {
        return this.GetLayer(goToSearch.LayerId);
      }
      return null;
    }

    public IPrivivioUILayer GetLayerOfObject(string gameObjectName)
    {
      GameObject gameObject = this.GetGameObject(gameObjectName);
      if (gameObject == null)
      {
        return null;
      }
      return this.GetLayerOfObject(gameObject);
    }

    public void Init()
    {
      RENSAREN.Core.Compatibility.Logging.Logger.Default.Info(string.Format("{0}.{1}(): ", "PrivivioUIManager", "Init"));
      var rootComponent = GameObject.FindObjectOfType<PrivivioUiRootComponent>();
      // Without a root, no layers are built and InitDone is not called.
      if (rootComponent == null)
      {
        Debug.LogError("PrivivioUIManager: UI Root not found");
        return;
      }
      Root = rootComponent.gameObject;
      this.CreateLayer();
      if (this.InitDone != null)
      {
        this.InitDone();
      }
    }

    public void Dispose()
    {
    }

    public IPrivivioUILayer GetLayer(PrivivioUILayerId id)
    {
      // Duplicate ids resolve to the first match in list order; an unknown id gives null.
      return this.mLayers.FirstOrDefault(p => p.Id == id);
    }

    private void CreateLayer()
    {
      // Clearing first keeps repeated Init calls from adding each layer twice.
      this.mLayers.Clear();
      foreach (PrivivioUiLayerComponent component in UnityEngine.Object.FindObjectsOfType<PrivivioUiLayerComponent>())
        this.mLayers.Add(new PrivivioUILayer(component));
    }
  }
}
