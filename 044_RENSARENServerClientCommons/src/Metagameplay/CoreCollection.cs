using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class CoreCollection : DataByIdCollection<ICoreData>, ICoreCollection
    {
        public CoreCollection(IEnumerable<ICoreData> availableCores) : base(availableCores, c => c.Id)
        {
        }

        /// <summary>
        /// Only the entries marked IsAvailable, in the order of the whole collection.
        /// </summary>
        public IEnumerable<ICoreData> Available()
        {
            return Entries.Where(c => c.IsAvailable);
        }
    }
}
