/*
 * Groups what a mission start holds: a Loadout, a list of player strings and a map name; all three
 * are references left null until set.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class MissionSpecification
    {
        private Loadout mLoadout;
        private List<string> mPlayers;
        private string mMap;

        public Loadout Loadout
        {
            get
            {
                return mLoadout;
            }
            set
            {
                mLoadout = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list itself, so later changes to that list show through
        /// this property.
        /// </summary>
        public List<string> Players
        {
            get
            {
                return mPlayers;
            }
            set
            {
                mPlayers = value;
            }
        }

        public string Map
        {
            get
            {
                return mMap;
            }
            set
            {
                mMap = value;
            }
        }
    }
}
