/*
 * Provides one shared, stateless adapter that resolves an ActivityParameters context to its Target
 * composite; the lambda reads Target only when it is invoked, so each call sees the current value.
 */
using System;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TargetAdapter : IContextToIdentifiableCompositeAdapter<ActivityParameters>
    {
        private static readonly TargetAdapter sInstance = new TargetAdapter();

        public static TargetAdapter Instance
        {
            get { return sInstance; }
        }

        #region Implementation of IContextToIdentifiableCompositeAdapter<ActivityParameters>

        public Func<ActivityParameters, IIdentifiableComposite> ResolveComposite
        {
            get { return p => p.Target; }
        }

        #endregion
    }
}
