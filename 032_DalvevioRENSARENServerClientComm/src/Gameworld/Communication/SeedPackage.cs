using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication
{
    /// <summary>
    /// Implicit field contract orders the fields alphabetically, so renaming a backing field
    /// changes the wire layout.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public struct SeedPackage
    {
        /// <summary>
        /// First seed value
        /// </summary>
        public uint Seed0 { get; set; }

        /// <summary>
        /// Second seed value
        /// </summary>
        public uint Seed1 { get; set; }

        /// <summary>
        /// Third seed value
        /// </summary>
        public uint Seed2 { get; set; }

        /// <summary>
        /// Fourth seed value
        /// </summary>
        public uint Seed3 { get; set; }

        /// <summary>
        /// Standard constructor, setting all 4 seeds to the given values.
        /// </summary>
        /// <param name="seed0">The first seed</param>
        /// <param name="seed1">The second seed</param>
        /// <param name="seed2">The third seed</param>
        /// <param name="seed3">The fourth seed</param>
        public SeedPackage(uint seed0, uint seed1, uint seed2, uint seed3)
        {
            Seed0 = seed0;
            Seed1 = seed1;
            Seed2 = seed2;
            Seed3 = seed3;
        }

        /// <summary>
        /// Dot-separated form for logging; it is never parsed back here.
        /// </summary>
        public override string ToString()
        {
            return $"{Seed0}.{Seed1}.{Seed2}.{Seed3}";
        }
    }
}
