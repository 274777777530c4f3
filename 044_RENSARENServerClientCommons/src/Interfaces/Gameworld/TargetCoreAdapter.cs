/*
 * Follows the target adapter's pattern but resolves an ActivityParameters context to its
 * TargetCore composite, through one shared instance whose lambda reads TargetCore at call time.
 */
using System;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TargetCoreAdapter : IContextToIdentifiableCompositeAdapter<ActivityParameters>
    {
        private static readonly TargetCoreAdapter sInstance = new TargetCoreAdapter();

        public static TargetCoreAdapter Instance
        {
            get { return sInstance; }
        }

        #region Implementation of IContextToIdentifiableCompositeAdapter<ActivityParameters>

        public Func<ActivityParameters, IIdentifiableComposite> ResolveComposite
        {
            get { return p => p.TargetCore; }
        }

        #endregion
    }
}
