/*
 * Abstract base that ties one runtime instance, known by its own Id, to an untyped logic object
 * and to presentation data that may be shared among instances.
 */
using Dalvevio.GameLogic.Framework;



namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    public abstract class ARuntimePresentationData
    {
        private object m_Logic;
        private IIdentifiable m_PresentationData;
        private ulong m_Id;

        /// <summary>
        /// All three values are fixed here, since every setter is private, and neither logic nor
        /// presentationData is checked for null.
        /// </summary>
        protected ARuntimePresentationData(ulong id, object logic, IIdentifiable presentationData)
        {
            Id = id;
            Logic = logic;
            PresentationData = presentationData;
        }

        public object Logic
        {
            get { return m_Logic; }
            private set { m_Logic = value; }
        }
        
        /// <summary>
        /// The data that is shared between several instances of objects.
        /// </summary>
        public IIdentifiable PresentationData
        {
            get { return m_PresentationData; }
            private set { m_PresentationData = value; }
        }

        /// <summary>
        /// The identifier of this instance.
        /// </summary>
        public ulong Id
        {
            get { return m_Id; }
            private set { m_Id = value; }
        }
    }
}
