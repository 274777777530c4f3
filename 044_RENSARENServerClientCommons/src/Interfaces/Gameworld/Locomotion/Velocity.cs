/*
 * Pairs a grid direction with an integer force. ReduceForce lowers the force by one down to a
 * floor of zero (2 becomes 1, 0 stays 0), and Stop sets it to zero.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class Velocity
    {
        public int Force { get; private set; }
        public IntVector2D Direction { get; private set; }

        public Velocity(IntVector2D direction, int force) {
            Direction = direction;
            Force = force;
        }

        public void ReduceForce() {
            Force = Math.Max(Force - 1, 0);
        }

        public void Stop() {
            Force = 0;
        }
    }
}
