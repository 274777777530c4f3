/*
 * Holds a direction and a whole-number force that can only decrease. ReduceForce lowers the force
 * by one but never below zero (2 to 1 to 0, then stays 0), and Stop zeroes it; Direction never
 * changes after construction.
 */
using System;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class Velocity
    {
        #region Constructors

        public Velocity(IntVector2D direction, int force)
        {
            Direction = direction;
            Force = force;
        }

        #endregion Constructors

        #region Properties

        public int Force { get; private set; }
        public IntVector2D Direction { get; private set; }

        #endregion Properties

        #region Methods

        public void ReduceForce()
        {
            Force = Math.Max(Force - 1, 0);
        }

        public void Stop()
        {
            Force = 0;
        }

        #endregion Methods
    }
}
