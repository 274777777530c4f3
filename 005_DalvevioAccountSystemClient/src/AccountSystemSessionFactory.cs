/*
 * Builds a client session around its own SessionContext, which shares the one StaticContext and
 * gets a new SequentialTimer running at the static HeartbeatRate. Create attaches a Heart without
 * beating it. CreateFromToken uses the token as the session hash and calls Heartbeat once before
 * the session exists.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Timers;

namespace Dalvevio.AccountSystem.Client
{
    internal sealed class AccountSystemSessionFactory :  ISessionFactory
    {
        private readonly StaticContext mStaticContext;

        public AccountSystemSessionFactory(StaticContext staticContext)
        {
            mStaticContext = staticContext;
        }

        public IAccountSystemSession Create(Guid sessionHash)
        {
            var context = new SessionContext
            {
                SessionHash = sessionHash,
                Static = mStaticContext,
                SequentialTimer = new SequentialTimer(new Delayer(new AotCompatibleAction(), new TimerAdapter()), new AotCompatibleAction(), mStaticContext.HeartbeatRate)
            };
            context.Heart = new Heart(context);
            // The session is built last so that the context it receives already holds the Heart.
            context.Session = new AccountSystemSession(context);
            return context.Session;
        }

        public IAccountSystemSession CreateFromToken(Guid token)
        {
            var context = new SessionContext
            {
                SessionHash = token,
                Static = mStaticContext,
                SequentialTimer = new SequentialTimer(new Delayer(new AotCompatibleAction(), new TimerAdapter()), new AotCompatibleAction(), mStaticContext.HeartbeatRate)
            };
            var heart = new Heart(context);
            // This beat runs while context.Heart and context.Session are still unset.
            heart.Heartbeat();
            context.Heart = heart;
            context.Session = new AccountSystemSession(context);
            return context.Session;
        }
    }
}
