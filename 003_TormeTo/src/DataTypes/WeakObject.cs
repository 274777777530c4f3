using System;

namespace TormeTo.DataTypes
{
    /// <summary>
    /// There is no way to ensure that the object contained in the weak reference is readable anymore
    /// To handle issues get - and use checks, do it in this class - as it will become unsafe anyway from
    /// Guard perspective.
    /// </summary>
    public class WeakObject<T>
    {
        private WeakReference weak;
        public WeakObject(T target)
        {
            weak = new WeakReference(target);
        }
        /// <summary>
        /// Returns default(T) once the target is collected, so callers must check the result before
        /// using it.
        /// </summary>
        public T get()
        {
            T target = default(T);
            try
            {
                target = (T)weak.Target;
            }
            catch (InvalidOperationException)
            {
                
            }
            // The target can be collected between reading and this check; IsAlive is checked after
            // the read so a stale result is dropped.
            if (!weak.IsAlive) target = default(T);
            return target;
        }
        
        public T Target
        {
            get { return get(); }
        }
        
        public bool IsAlive
        {
            get { return weak.IsAlive; }
        }
    }
}
