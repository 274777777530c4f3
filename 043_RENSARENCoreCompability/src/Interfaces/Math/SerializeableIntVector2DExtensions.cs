namespace RENSAREN.Core.Compability.Interfaces.Math
{
    public static class SerializeableIntVector2DExtensions
    {
        /// <summary>
        /// The positions as IntVector2D values in the same order; a null entry becomes
        /// IntVector2D.InvalidVector, as its conversion gives.
        /// </summary>
        public static IntVector2D[] ToStruct(this SerializeableIntVector2D[] self)
        {
            var result = new IntVector2D[self.Length];
            for (int i = 0; i < self.Length; ++i)
            {
                result[i] = self[i];
            }
            return result;
        }
    }
}
