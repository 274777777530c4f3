// Stand-in for the Unity engine's animation (Animator, Animation, AnimationClip, StateMachineBehaviour
// and their values): Animator keeps its parameters by name and hash, and a state set by Play/CrossFade
// whose normalized time runs on the stand-in's clock; Animation plays named clips the same way. No pose
// is computed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }
    /// <summary>
    /// Finger bones and UpperChest, which Unity numbers between Jaw and LastBone, are not named
    /// here, though LastBone keeps Unity's value of 55.
    /// </summary>
    public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand, LeftToes, RightToes, LeftEye, RightEye, Jaw, LastBone = 55 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend, Additive }
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
    public enum SendMessageOptionsForAnimation { }

    public class Motion : Object { public float averageDuration { get { return 1f; } } public bool isLooping { get; set; } }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public AnimationState animationState { get; internal set; }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
        [Obsolete] public string data { get { return stringParameter; } set { stringParameter = value; } }
    }

    public sealed class AnimationClip : Motion
    {
        private readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();
        private float mLength = 1f;
        public float length { get { return mLength; } set { mLength = value; } }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        /// <summary>
        /// empty and humanMotion are fixed at false here, where Unity reports whether the clip has
        /// curves and whether they are humanoid muscle curves.
        /// </summary>
        public bool empty { get { return false; } }
        public Bounds localBounds { get; set; }
        public bool humanMotion { get { return false; } }
        public AnimationEvent[] events { get { return mEvents.ToArray(); } set { mEvents.Clear(); mEvents.AddRange(value ?? new AnimationEvent[0]); } }
        public void AddEvent(AnimationEvent evt) { mEvents.Add(evt); }
        /// <summary>
        /// The curve is not stored; it only lengthens the clip to its last key's time, so a
        /// 1-second clip given a curve ending at 2.5 becomes 2.5 long. Unity keeps the curve, and
        /// there ClearCurves removes curves and SampleAnimation poses the GameObject, which do
        /// nothing here.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0) mLength = Math.Max(mLength, curve.keys.Last().time);
        }
        public void ClearCurves() { }
        public void SampleAnimation(GameObject go, float time) { }
        public void EnsureQuaternionContinuity() { }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> mOverrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public AnimationClip this[string name] { get { return mOverrides.TryGetValue(name, out var c) ? c : null; } set { mOverrides[name] = value; } }
        public AnimationClip this[AnimationClip clip] { get { return this[clip.name]; } set { this[clip.name] = value; } }
        public int overridesCount { get { return mOverrides.Count; } }
    }

    public class Avatar : Object { public bool isValid { get { return true; } } public bool isHuman { get; set; } }

    public struct AnimatorStateInfo
    {
        internal int mName, mPath, mTag;
        internal float mLength, mNormalizedTime, mSpeed;
        internal bool mLoop;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == mName || h == mPath; }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == mTag; }
        public int fullPathHash { get { return mPath; } }
        public int nameHash { get { return mPath; } }
        public int shortNameHash { get { return mName; } }
        public int tagHash { get { return mTag; } }
        public float normalizedTime { get { return mNormalizedTime; } }
        public float length { get { return mLength; } }
        public float speed { get { return mSpeed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return mLoop; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public struct AnimatorTransitionInfo
    {
        internal int mName;
        internal float mNormalizedTime;
        public bool IsName(string name) { return Animator.StringToHash(name) == mName; }
        public int nameHash { get { return mName; } }
        public float normalizedTime { get { return mNormalizedTime; } }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public class Animator : Behaviour
    {
        private sealed class Layer { public int State; public float StartedAt; public float Length = 1f; public float Weight = 1f; public int NextState; public float FadeEnd = -1f; }
        private readonly Dictionary<int, object> mParams = new Dictionary<int, object>();
        private readonly Dictionary<int, AnimatorControllerParameter> mParamInfo = new Dictionary<int, AnimatorControllerParameter>();
        private readonly Dictionary<int, Layer> mLayers = new Dictionary<int, Layer>();
        private readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float wp, float wr)> mIK = new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        private RuntimeAnimatorController mController;

        public RuntimeAnimatorController runtimeAnimatorController { get { return mController; } set { mController = value; } }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool isHuman { get { return avatar != null && avatar.isHuman; } }
        public bool isInitialized { get { return mController != null; } }
        public bool hasBoundPlayables { get { return mController != null; } }
        public bool layersAffectMassCenter { get; set; }
        public bool logWarnings { get; set; } = true;
        public bool fireEvents { get; set; } = true;
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        /// <summary>
        /// Root motion is not computed: deltaPosition and velocity stay zero and deltaRotation
        /// identity, where Unity reports the last frame's root motion.
        /// </summary>
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        public Vector3 velocity { get { return Vector3.zero; } }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 bodyPosition { get; set; }
        public Quaternion bodyRotation { get; set; } = Quaternion.identity;
        public int layerCount { get { return Math.Max(1, mLayers.Count); } }
        public AnimatorControllerParameter[] parameters { get { return mParamInfo.Values.ToArray(); } }
        public int parameterCount { get { return mParamInfo.Count; } }
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        /// <summary>A stable hash of a name (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        /// <summary>
        /// Any name written becomes a parameter here, typed by the setter used; Unity only writes
        /// parameters its controller declares and warns on other names.
        /// </summary>
        private void Put(int id, string name, AnimatorControllerParameterType type, object value)
        {
            mParams[id] = value;
            if (!mParamInfo.ContainsKey(id)) mParamInfo[id] = new AnimatorControllerParameter { name = name ?? id.ToString(), type = type };
        }
        private T Get<T>(int id) { return mParams.TryGetValue(id, out var v) && v is T t ? t : default; }

        public void SetFloat(string name, float value) { Put(StringToHash(name), name, AnimatorControllerParameterType.Float, value); }
        public void SetFloat(int id, float value) { Put(id, null, AnimatorControllerParameterType.Float, value); }
        /// <summary>
        /// The damped overloads set the value at once, ignoring dampTime and deltaTime, where Unity
        /// moves the value toward it over time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        [Obsolete] public void SetVector(string name, Vector3 value) { Put(StringToHash(name), name, AnimatorControllerParameterType.Float, value); }
        [Obsolete] public void SetVector(int id, Vector3 value) { Put(id, null, AnimatorControllerParameterType.Float, value); }
        [Obsolete] public Vector3 GetVector(string name) { return Get<Vector3>(StringToHash(name)); }
        [Obsolete] public Vector3 GetVector(int id) { return Get<Vector3>(id); }
        public void SetInteger(string name, int value) { Put(StringToHash(name), name, AnimatorControllerParameterType.Int, value); }
        public void SetInteger(int id, int value) { Put(id, null, AnimatorControllerParameterType.Int, value); }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetBool(string name, bool value) { Put(StringToHash(name), name, AnimatorControllerParameterType.Bool, value); }
        public void SetBool(int id, bool value) { Put(id, null, AnimatorControllerParameterType.Bool, value); }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no transition consumes it as one does in
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) { Put(StringToHash(name), name, AnimatorControllerParameterType.Trigger, true); }
        public void SetTrigger(int id) { Put(id, null, AnimatorControllerParameterType.Trigger, true); }
        public void ResetTrigger(string name) { Put(StringToHash(name), name, AnimatorControllerParameterType.Trigger, false); }
        public void ResetTrigger(int id) { Put(id, null, AnimatorControllerParameterType.Trigger, false); }
        public bool IsParameterControlledByCurve(string name) { return false; }
        public bool IsParameterControlledByCurve(int id) { return false; }

        private Layer L(int layer) { if (layer < 0) layer = 0; if (!mLayers.TryGetValue(layer, out var l)) mLayers[layer] = l = new Layer(); return l; }
        /// <summary>
        /// A state's length is that of a controller clip whose name hashes to the state hash, or 1
        /// second when none does; Unity takes it from the motion the state plays.
        /// </summary>
        private float LengthOf(int stateHash)
        {
            var clip = mController?.animationClips?.FirstOrDefault(c => c != null && StringToHash(c.name) == stateHash);
            return clip != null ? clip.length : 1f;
        }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
        /// <summary>
        /// Layer -1 becomes layer 0 here, where Unity picks the first layer holding the state, and
        /// the default time always restarts at 0, where Unity continues a state already playing.
        /// With a 2-second clip, speed 1 and Time.time 10, normalizedTime 0.5 sets StartedAt to 9,
        /// so the state reads 1.0 at Time.time 11.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            var l = L(layer);
            l.State = stateNameHash; l.Length = LengthOf(stateNameHash); l.FadeEnd = -1f;
            float nt = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            l.StartedAt = Time.time - nt * l.Length / Math.Max(0.0001f, speed);
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0f) { Play(StringToHash(stateName), layer, fixedTime / Math.Max(0.0001f, LengthOf(StringToHash(stateName)))); }
        public void CrossFade(string stateName, float transitionDuration) { CrossFade(StringToHash(stateName), transitionDuration, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(StringToHash(stateName), transitionDuration, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { CrossFade(StringToHash(stateName), transitionDuration, layer, normalizedTime); }
        public void CrossFade(int stateHashName, float transitionDuration) { CrossFade(stateHashName, transitionDuration, -1, 0f); }
        public void CrossFade(int stateHashName, float transitionDuration, int layer) { CrossFade(stateHashName, transitionDuration, layer, 0f); }
        /// <summary>
        /// The new state starts at once and FadeEnd only marks the fade, with no blending, so
        /// during the fade GetCurrentAnimatorStateInfo already reports the new state, where Unity
        /// keeps reporting the old one until the transition ends.
        /// </summary>
        public void CrossFade(int stateHashName, float transitionDuration, int layer, float normalizedTime)
        {
            Play(stateHashName, layer, normalizedTime);
            var l = L(layer);
            l.FadeEnd = Time.time + transitionDuration * l.Length;
        }
        /// <summary>
        /// fixedTime is ignored and the state starts at 0 here, where Unity starts it that many
        /// seconds in.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) { CrossFade(StringToHash(stateName), transitionDuration / Math.Max(0.0001f, LengthOf(StringToHash(stateName))), layer, 0f); }
        public void CrossFadeInFixedTime(int stateHashName, float transitionDuration, int layer = -1, float fixedTime = 0f) { CrossFade(stateHashName, transitionDuration / Math.Max(0.0001f, LengthOf(stateHashName)), layer, 0f); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var l = L(layerIndex);
            float nt = l.Length > 0f ? (Time.time - l.StartedAt) * speed / l.Length : 0f;
            return new AnimatorStateInfo { mName = l.State, mPath = l.State, mLength = l.Length, mNormalizedTime = nt, mSpeed = speed };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return IsInTransition(layerIndex) ? GetCurrentAnimatorStateInfo(layerIndex) : new AnimatorStateInfo(); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            var l = L(layerIndex);
            return IsInTransition(layerIndex) ? new AnimatorTransitionInfo { mName = l.State } : new AnimatorTransitionInfo();
        }
        public bool IsInTransition(int layerIndex) { var l = L(layerIndex); return l.FadeEnd >= 0f && Time.time < l.FadeEnd; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var l = L(layerIndex);
            var clip = mController?.animationClips?.FirstOrDefault(c => c != null && StringToHash(c.name) == l.State);
            return clip != null ? new[] { new AnimatorClipInfo { clip = clip, weight = 1f } } : new AnimatorClipInfo[0];
        }
        [Obsolete] public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex) { return GetCurrentAnimatorClipInfo(layerIndex).Select(c => new AnimationInfo { clip = c.clip, weight = c.weight }).ToArray(); }
        public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return GetCurrentAnimatorClipInfo(layerIndex).Length; }
        public bool HasState(int layerIndex, int stateID) { return mController == null || mController.animationClips.Any(c => c != null && StringToHash(c.name) == stateID); }
        public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : L(layerIndex).Weight; }
        public void SetLayerWeight(int layerIndex, float weight) { L(layerIndex).Weight = weight; }
        public string GetLayerName(int layerIndex) { return "Layer " + layerIndex; }
        /// <summary>
        /// Layer names are made up here and lookup by name always gives -1; Unity reads both from
        /// the controller.
        /// </summary>
        public int GetLayerIndex(string layerName) { return -1; }
        public AnimatorControllerParameter GetParameter(int index) { return parameters[index]; }
        public void Rebind() { mLayers.Clear(); }
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
        public void StartPlayback() { }
        public void WriteDefaultValues() { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        /// <summary>
        /// Only the overall weight is kept; the body, head, eyes and clamp weights Unity uses are
        /// ignored.
        /// </summary>
        public void SetLookAtWeight(float weight, float bodyWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { lookAtWeight = weight; }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { lookAtWeight = weight; }
        private (Vector3 pos, Quaternion rot, float wp, float wr) IK(AvatarIKGoal g) { return mIK.TryGetValue(g, out var v) ? v : (Vector3.zero, Quaternion.identity, 0f, 0f); }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { var v = IK(goal); v.pos = goalPosition; mIK[goal] = v; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return IK(goal).pos; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { var v = IK(goal); v.rot = goalRotation; mIK[goal] = v; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return IK(goal).rot; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { var v = IK(goal); v.wp = value; mIK[goal] = v; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return IK(goal).wp; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { var v = IK(goal); v.wr = value; mIK[goal] = v; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return IK(goal).wr; }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
    }

    public struct AnimationInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation mOwner;
        internal float mStartedAt = -1f;
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time
        {
            // The time runs on the clock from when it was last set, even while the state is
            // disabled, where Unity advances only enabled states.
            get { return mStartedAt < 0f ? 0f : (Time.time - mStartedAt) * speed; }
            set { mStartedAt = Time.time - value / (speed == 0f ? 1f : speed); }
        }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return exists != null; }
    }

    /// <summary>The legacy animation component: named clips, one playing at a time per Play call.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> mStates = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name] { get { return mStates.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return mStates.ToList().GetEnumerator(); }
        public int GetClipCount() { return mStates.Count; }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            mStates.Add(new AnimationState { mOwner = this, clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
        }
        /// <summary>
        /// The frame range and loop frame are ignored and the whole clip is added, where Unity adds
        /// only those frames.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
        public void RemoveClip(AnimationClip clip) { mStates.RemoveAll(s => s.clip == (object)clip); }
        public void RemoveClip(string clipName) { mStates.RemoveAll(s => s.name == clipName); }

        private bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            var mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
            return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || s.time < s.length;
        }
        public bool isPlaying { get { return mStates.Any(Running); } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && Running(s); }

        public bool Play() { return clip != null ? PlayState(clip.name, PlayMode.StopSameLayer) : mStates.Count > 0 && PlayState(mStates[0].name, PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return PlayState(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode) { return PlayState(animation, mode); }
        private bool PlayState(string name, PlayMode mode)
        {
            var s = this[name];
            if (s == null && clip != null && clip.name == name) { AddClip(clip, name); s = this[name]; }
            if (s == null) return false;
            foreach (var o in mStates) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            s.enabled = true; s.time = 0f;
            return true;
        }
        /// <summary>
        /// CrossFade plays at once with no fade, Blend ignores its weight and fade length, and the
        /// queued calls start the clip at once rather than after the others, unlike Unity.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation) { var s = this[animation]; if (s != null) { s.enabled = true; s.time = 0f; } }
        public void Blend(string animation, float targetWeight) { Blend(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation); }
        public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return CrossFadeQueued(animation); }
        public AnimationState PlayQueued(string animation) { return CrossFadeQueued(animation); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return CrossFadeQueued(animation); }
        public void Stop() { foreach (var s in mStates) s.enabled = false; }
        public void Stop(string name) { var s = this[name]; if (s != null) s.enabled = false; }
        public void Rewind() { foreach (var s in mStates) s.time = 0f; }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0f; }
        public void Sample() { }
        private void Awake() { if (clip != null && this[clip.name] == null) AddClip(clip, clip.name); }
        private void Start() { if (playAutomatically && clip != null) Play(); }
    }
}
