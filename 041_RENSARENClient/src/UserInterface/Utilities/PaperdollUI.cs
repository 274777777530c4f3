/*
 * Rotates a paperdoll's root about its up axis, either from a registered input axis or from
 * horizontal mouse drags on this UI element. Initialize must run before any input or drag event
 * arrives, because both paths use the scene data it stores. Dispose releases the input
 * registration.
 */
using System;
using JetBrains.Annotations;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Paperdolls;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class PaperdollUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDisposable
  {
    [UsedImplicitly] public float RotationSpeed = 1f;
    [UsedImplicitly] public float MouseDragRotationSpeed = 1f;
    private int mHorizontalRotateInputId;
    private IDisposable mInputDelegates;
    private float mLastMouseX = float.MinValue;
    private PaperdollSceneData mPaperdollSceneData;

    public void Initialize(IInputManager inputManager, PaperdollSceneData paperdollSceneData, int rotationAxisId)
    {
      mPaperdollSceneData = paperdollSceneData;

      mHorizontalRotateInputId = rotationAxisId;

      mInputDelegates = inputManager.Register(
        new InputActionDelegate(mHorizontalRotateInputId, Rotate)
      );
    }

    private void Rotate(IInputEventArgs data)
    {
      // Axis value times speed times frame time gives the degrees for this frame, so the turn rate
      // does not depend on the frame rate.
      var rotation = data.GetAxis() * RotationSpeed * Time.deltaTime;

      mPaperdollSceneData.PaperdollRoot.Rotate(Vector3.up, rotation);
    }

    public void Dispose()
    {
      mInputDelegates?.Dispose();
      mInputDelegates = null;
    }

    #region DRAG

    public void OnBeginDrag(PointerEventData eventData)
    {
      mLastMouseX = UnityEngine.Input.mousePosition.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
      var mouseDelta = 0f;
      // float.MinValue marks that no drag is under way and yields a zero delta. E.g. last x 400
      // and now 390 give a delta of 10, which turns the model by 10 times speed times frame time.
      if (mLastMouseX > -9999.9f)
        mouseDelta = mLastMouseX - UnityEngine.Input.mousePosition.x;

      var rotation = mouseDelta * MouseDragRotationSpeed * Time.deltaTime;
      mPaperdollSceneData.PaperdollRoot.Rotate(Vector3.up, rotation);

      mLastMouseX = UnityEngine.Input.mousePosition.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      mLastMouseX = float.MinValue;
    }

    #endregion
  }
}
