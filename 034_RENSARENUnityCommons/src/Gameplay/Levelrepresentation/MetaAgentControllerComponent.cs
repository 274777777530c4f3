/*
 * Moves a Unity object along world-space path points at a constant speed, so the whole path takes
 * TravelTime seconds, and shows one of three scout-state child transforms. MoveTo stores the path
 * and speed and starts travel. Update then advances each frame and snaps onto a vertex once within
 * 0.01 units. At the last vertex it either finishes or, if another agent of this type is within
 * 0.5 units, first drives to a random nearby parking spot. The heading of each move is applied to
 * the shown state transform and kept in LocalRotation.
 */
using System;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Animation.MetaGameplay;
using UnityEngine;


namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  [IgnoreForCoverage]
  public class MetaAgentControllerComponent : MonoBehaviour, IUnityMetaAgentController
  {
    private Action mCallback;
    private bool mIsTravelling;
    /// <summary>
    /// Set while heading to mParkingPosition, so the next arrival at the path end finishes instead
    /// of parking again.
    /// </summary>
    private bool mIsParking;
    private Vector3 mParkingPosition;
    private Vector3[] mPathVertices;
    private float mTravelDistanceTotal;
    private float mTravelSpeed;
    private GameObject mWorldAgentRootGameObject;
    private int mNextVertex;

    /// <summary>
    /// Seconds the whole path should take; MoveTo derives mTravelSpeed from it.
    /// </summary>
    public float TravelTime { get; set; } = 10f;

    public Transform Unknown;
    public Transform Known;
    public Transform Scouted;
    private Transform currentState;

    public Quaternion LocalRotation;

    public bool Visible { get; set; }

    public object MetaCharacterView { get; set; }

    public Vector3 WorldPosition {
      get { return transform.position; }
      set { transform.position = value; }
    }

    public GameObject GameObject {
      get { return gameObject; }
    }

    /// <summary>
    /// Only stores a yaw in [0, 360) degrees; ActivateScoutState applies it later.
    /// </summary>
    public void RotateRandom() {
      var next = (float)new System.Random().NextDouble() * 360;
      var rotation = Quaternion.Euler(0, next, 0);
      LocalRotation = rotation;
    }

    public void MoveTo(Vector3[] pathVertices, Action finishCallback) {
      // A request made during travel is ignored, and its callback is never called.
      if (mIsTravelling) {
        return;
      }
      if (pathVertices.Length < 1) {
        Logger.Debug.Error(string.Format("{0}.{1}(): Received empty path vertex array!",
                                         nameof(MetaAgentControllerComponent),
                                         nameof(MoveTo)));
        // An empty path completes at once without starting travel.
        finishCallback();
        return;
      }

      mPathVertices = pathVertices;
      mNextVertex = 0;
      mTravelDistanceTotal = CalculateTravelDistanceTotal();
      // Example: a 20-unit path with TravelTime 10 gives 2 units per second.
      mTravelSpeed = mTravelDistanceTotal / TravelTime;
      mIsTravelling = true;
      mCallback = finishCallback;
    }

    /// <summary>
    /// Example: from (0,0,0) through (3,0,4) and (3,0,10), the total is 5 + 6 = 11.
    /// </summary>
    private float CalculateTravelDistanceTotal() {
      var totalDistance = 0f;

      // initial distance from current position to where we wanna go
      totalDistance += Vector3.Distance(transform.position, mPathVertices[0]);

      // distance between two verticies
      for (var vertex = 0; vertex < mPathVertices.Length - 1; ++vertex) {
        totalDistance += Vector3.Distance(mPathVertices[vertex], mPathVertices[vertex + 1]);
      }

      return totalDistance;
    }

    /// <summary>
    /// Travel state is left untouched, so a running MoveTo continues from the new position on the
    /// next Update.
    /// </summary>
    public void TeleportTo(Vector3 targetPosition, Action finishCallback) {
      transform.position = targetPosition;
      finishCallback();
    }

    private void Update() {
      if (!mIsTravelling) {
        return;
      }

      // check current distance to the next path vertex
      var currentPosition = transform.position;
      // While parking, mNextVertex stays on the last vertex.
      var currentTargetPosition = mIsParking ? mParkingPosition : mPathVertices[mNextVertex];
      var distanceToTarget = Vector3.Distance(currentPosition, currentTargetPosition);

      // we are close to the target, go to the next
      if (distanceToTarget < 0.01f) {
        transform.position = currentTargetPosition;
        currentPosition = transform.position;

        // we reached the end
        if (mNextVertex + 1 >= mPathVertices.Length) {
          // The search includes this agent itself, so more than one match means another agent is
          // within 0.5 units.
          var otherSmartOnes = FindObjectsOfType<MetaAgentControllerComponent>().Select(go => go.transform)
                                                                                 .Where(t => Vector3.Distance(t.position,
                                                                                           transform.position) < 0.5f)
                                                                                 .ToArray();
          if (!mIsParking && otherSmartOnes.Length > 1) {
            var random = new System.Random();
            // Offsets x and z by a random amount in [-1, 1) each and keeps the height.
            mParkingPosition = new Vector3(currentPosition.x + (float)random.NextDouble() * 2 - 1, currentPosition.y,
                                           currentPosition.z + (float)random.NextDouble() * 2 - 1);
            currentTargetPosition = mParkingPosition;
            mIsParking = true;
          } else {
            mIsTravelling = false;
            mIsParking = false;
            mTravelDistanceTotal = 0f;

            mCallback?.Invoke();
            mCallback = null;
            return;
          }
        }
        // we move on to the next vertex
        else {
          mNextVertex++;
          currentTargetPosition = mPathVertices[mNextVertex];
        }
        // Recomputed so that this frame's step is clamped against the new target.
        distanceToTarget = Vector3.Distance(currentPosition, currentTargetPosition);
      }

      // move towards target
      var moveDirectionNormalized = currentTargetPosition - currentPosition;
      moveDirectionNormalized.Normalize();

      // Clamped so the step never passes the target; the next frame then snaps onto it.
      var travelDistance = mTravelSpeed * Time.deltaTime;
      if (travelDistance > distanceToTarget) {
        travelDistance = distanceToTarget;
      }

      var translation = moveDirectionNormalized * travelDistance;

      transform.Translate(translation);

      if (currentState != null) {
        // Atan2(x, z) puts yaw 0 along +z, so moving along +x gives 90 degrees.
        var angle = Mathf.Atan2(moveDirectionNormalized.x, moveDirectionNormalized.z) * Mathf.Rad2Deg;
        var rotation = Quaternion.Euler(0, angle, 0);
        currentState.rotation = rotation;
        LocalRotation = rotation;
      }
    }

    public void InitializeLogic(GameObject worldAgentRootGameObject) {
      mWorldAgentRootGameObject = worldAgentRootGameObject;
      // With worldPositionStays false, local position, rotation and scale are kept, so the world
      // pose follows the new parent.
      transform.SetParent(mWorldAgentRootGameObject.transform, false);
    }

    /// <summary>
    /// An unknown id leaves all three transforms hidden and keeps the previous currentState.
    /// </summary>
    public void ActivateScoutState(int currentStateId, Color color) {
      Scouted.gameObject.SetActive(false);
      Known.gameObject.SetActive(false);
      Unknown.gameObject.SetActive(false);

      Transform state = null;
      switch (currentStateId) {
        case Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.States.ScoutStateUnknown:
          state = Unknown;
          break;
        case Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.States.ScoutStateKnown:
          state = Known;
          break;
        case Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.States.ScoutStateScouted:
          state = Scouted;
          break;
      }

      if (state != null) {
        state.gameObject.SetActive(true);
        currentState = state;
        currentState.localRotation = LocalRotation;
      }
    }
  }
}
