/*
 * Single shared adapter that resolves an ActivityParameters to its SourceCore composite, for code
 * that takes an IContextToIdentifiableCompositeAdapter.
 */
using System;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class SourceCoreAdapter : IContextToIdentifiableCompositeAdapter<ActivityParameters>
    {
        #region Static properties

        /// <summary>
        /// Gets the single instance of this class.
        /// </summary>
        public static SourceCoreAdapter Instance
        {
            get { return sInstance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="SourceCoreAdapter"/> delegate.
        /// </summary>
        public Func<ActivityParameters, IIdentifiableComposite> ResolveComposite
        {
            // Each read returns a fresh delegate that reads p.SourceCore only when invoked.
            get { return new Func<ActivityParameters, IIdentifiableComposite>((ActivityParameters p) => { return p.SourceCore; }); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once during type initialization; Instance always returns this same object.
        /// </summary>
        private static readonly SourceCoreAdapter sInstance = new SourceCoreAdapter();

        #endregion
    }
}
