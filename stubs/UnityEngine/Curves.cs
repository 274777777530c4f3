// Stand-in for the Unity engine (UnityEngine.AnimationCurve, Keyframe, Gradient): curves and colour
// gradients that evaluate their keys (Hermite between keyframes, linear between gradient keys).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public float inWeight, outWeight;
        public int tangentMode;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
            inWeight = outWeight = 1f / 3f; tangentMode = 0;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> mKeys = new List<Keyframe>();
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { mKeys.AddRange(keys); Sort(); } }

        public Keyframe[] keys { get { return mKeys.ToArray(); } set { mKeys = new List<Keyframe>(value ?? new Keyframe[0]); Sort(); } }
        public int length { get { return mKeys.Count; } }
        public Keyframe this[int index] { get { return mKeys[index]; } }
        private void Sort() { mKeys.Sort((a, b) => a.time.CompareTo(b.time)); }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            if (mKeys.Any(k => k.time == key.time)) return -1;
            mKeys.Add(key); Sort();
            return mKeys.IndexOf(key);
        }
        public int MoveKey(int index, Keyframe key) { mKeys.RemoveAt(index); mKeys.Add(key); Sort(); return mKeys.IndexOf(key); }
        public void RemoveKey(int index) { mKeys.RemoveAt(index); }
        /// <summary>
        /// The weight argument is ignored here, and each tangent is set to the slope between the
        /// two neighbouring keys, unlike Unity, which applies the weight when smoothing.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
            if (index <= 0 || index >= mKeys.Count - 1) return;
            var prev = mKeys[index - 1]; var next = mKeys[index + 1]; var k = mKeys[index];
            float slope = (next.value - prev.value) / (next.time - prev.time);
            k.inTangent = k.outTangent = slope;
            mKeys[index] = k;
        }

        public float Evaluate(float time)
        {
            if (mKeys.Count == 0) return 0f;
            if (mKeys.Count == 1) return mKeys[0].value;
            float start = mKeys[0].time, end = mKeys[mKeys.Count - 1].time, len = end - start;
            if (time < start) time = Wrap(time, start, len, preWrapMode);
            else if (time > end) time = Wrap(time, start, len, postWrapMode);
            if (time <= start) return mKeys[0].value;
            if (time >= end) return mKeys[mKeys.Count - 1].value;
            int i = 0;
            while (i < mKeys.Count - 2 && time > mKeys[i + 1].time) i++;
            var a = mKeys[i]; var b = mKeys[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }

        private static float Wrap(float time, float start, float len, WrapMode mode)
        {
            if (len <= 0f) return start;
            switch (mode)
            {
                case WrapMode.Loop: return start + Mathf.Repeat(time - start, len);
                case WrapMode.PingPong: return start + Mathf.PingPong(time - start, len);
                default: return time;
            }
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) { return Linear(timeStart, value, timeEnd, value); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public enum GradientMode { Blend, Fixed }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha; public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] mColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] mAlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientMode mode { get; set; }
        public GradientColorKey[] colorKeys { get { return (GradientColorKey[])mColorKeys.Clone(); } set { mColorKeys = value.OrderBy(k => k.time).ToArray(); } }
        public GradientAlphaKey[] alphaKeys { get { return (GradientAlphaKey[])mAlphaKeys.Clone(); } set { mAlphaKeys = value.OrderBy(k => k.time).ToArray(); } }
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        public Color Evaluate(float time)
        {
            var c = EvalKeys(mColorKeys.Select(k => (k.time, (Vector4)k.color)).ToArray(), time);
            var a = EvalKeys(mAlphaKeys.Select(k => (k.time, new Vector4(k.alpha, 0, 0, 0))).ToArray(), time);
            return new Color(c.x, c.y, c.z, a.x);
        }

        private Vector4 EvalKeys((float time, Vector4 v)[] keys, float t)
        {
            if (keys.Length == 0) return Vector4.one;
            if (t <= keys[0].time) return keys[0].v;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                if (t > keys[i + 1].time) continue;
                if (mode == GradientMode.Fixed) return keys[i + 1].v;
                float span = keys[i + 1].time - keys[i].time;
                float f = span <= 0f ? 1f : (t - keys[i].time) / span;
                return keys[i].v + (keys[i + 1].v - keys[i].v) * f;
            }
            return keys[keys.Length - 1].v;
        }
    }
}
