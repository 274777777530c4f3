// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI).
// There is no Java VM on this machine: AttachCurrentThread answers JNI_ERR (-1), and calls through a
// Java object are logged as warnings and answer the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string ClassName { get; }
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        private T NoVm<T>(string what) { Debug.LogWarning("AndroidJavaObject " + ClassName + "." + what + ": no Java VM here"); return default; }
        public void Call(string methodName, params object[] args) { NoVm<object>(methodName); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return NoVm<ReturnType>(methodName); }
        public void CallStatic(string methodName, params object[] args) { NoVm<object>(methodName); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return NoVm<ReturnType>(methodName); }
        public FieldType Get<FieldType>(string fieldName) { return NoVm<FieldType>(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { NoVm<object>(fieldName); }
        public FieldType GetStatic<FieldType>(string fieldName) { return NoVm<FieldType>(fieldName); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { NoVm<object>(fieldName); }
        /// <summary>
        /// Unity returns the object's JNI references here, not IntPtr.Zero, and its Dispose
        /// releases them, unlike this empty one.
        /// </summary>
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Always -1 here; on a device Unity attaches the thread and returns 0.
        /// </summary>
        public static int AttachCurrentThread() { return -1; }
        public static int DetachCurrentThread() { return -1; }
    }
}
