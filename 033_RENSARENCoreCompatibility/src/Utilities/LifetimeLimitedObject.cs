/*
 * Pairs a value with a countdown in seconds. Update subtracts the scaled frame time until the
 * remaining lifetime drops below zero; from then on the object counts as dead and further updates
 * do nothing. Revive restores the initial lifetime.
 */
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class LifetimeLimitedObject<T>
    {
        public bool IsDead
        {
            get
            {
                // The test is strictly below zero: with 1 s of life and 0.5 s steps, LifetimeLeft
                // goes 0.5, then 0.0 (still alive), then -0.5 (dead).
                return LifetimeLeft < 0.0f;
            }
        }

        public T GuardedObject { get; private set; }
        
        public float LifetimeLeft { get; private set; }
        public float InitialLifetime { get; private set; }

        public LifetimeLimitedObject(T lifetimeGuardedObject, float lifetimeInSeconds)
        {
            InitialLifetime = lifetimeInSeconds;
            LifetimeLeft = lifetimeInSeconds;

            GuardedObject = lifetimeGuardedObject;
        }

        public LifetimeLimitedObject(T lifetimeGuardedObject, System.TimeSpan lifetime)
        {
            // The TimeSpan is reduced to float seconds so that both constructors share one
            // representation.
            InitialLifetime = (float)lifetime.TotalSeconds;
            LifetimeLeft = InitialLifetime;

            GuardedObject = lifetimeGuardedObject;
        }

        public void Update(IDeltaTime delta)
        {
            if (IsDead)
            {
                return;
            }

            LifetimeLeft -= delta.ScaledDeltaTime;
        }

        public void Revive()
        {
            LifetimeLeft = InitialLifetime;
        }
    }
}
