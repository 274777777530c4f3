/*
 * Single shared adapter that resolves an ActivityParameters to its Source composite, for code that
 * takes an IContextToIdentifiableCompositeAdapter.
 */
using System;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class SourceAdapter : IContextToIdentifiableCompositeAdapter<ActivityParameters>
    { 
        #region Static properties

        /// <summary>
        /// Gets the single instance of this class.
        /// </summary>
        public static SourceAdapter Instance
        {
            get { return sInstance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="SourceAdapter"/> delegate.
        /// </summary>
        public Func<ActivityParameters, IIdentifiableComposite> ResolveComposite
        {
            // Builds a new delegate on every read; the delegate reads p.Source only when it is
            // invoked.
            get { return new Func<ActivityParameters, IIdentifiableComposite>((ActivityParameters p) => { return p.Source; }); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created eagerly when the class is first used, and Instance always returns this same
        /// object.
        /// </summary>
        private static readonly SourceAdapter sInstance = new SourceAdapter();

        #endregion
    }
}
