/*
 * Holds one replaceable platform-query object behind the static Current property, shared by the
 * whole program. The static constructor fills it with the Unity-backed ApplicationEnvironment
 * before first use. The setter lets another implementation be swapped in, and ResetToDefault puts
 * a fresh Unity-backed one back. Derived classes supply the platform flags and the platform name.
 */
namespace RENSAREN.UnityCommons
{
    using System;

    public abstract class AnApplicationEnvironment : IApplicationEnvironment
    {
        private static IApplicationEnvironment sCurrentInstance;

        static AnApplicationEnvironment()
        {
            ResetToDefault();
        }

        public static IApplicationEnvironment Current
        {
            get
            {
                return sCurrentInstance;
            }
            set
            {
                // Null is rejected, so once the static constructor has run, Current is never null.
                if (value == null)
                {
                    throw new ArgumentNullException("Current");
                }
                sCurrentInstance = value;
            }
        }

        public abstract bool IsAndroid { get; }

        public abstract bool IsIOS { get; }

        public abstract bool IsStandalone { get; }

        public abstract bool IsConsole { get; }

        public abstract bool IsMacOSX { get; }

        public abstract bool IsXBoxOne { get; }

        public abstract bool IsPS4 { get; }

        public abstract bool IsEditor { get; }

        public abstract string CurrentPlatform { get; }

        public static void ResetToDefault()
        {
            sCurrentInstance = new Client.ResourceLoading.ApplicationEnvironment();
        }
    }
}
