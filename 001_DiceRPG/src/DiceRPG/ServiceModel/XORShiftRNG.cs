namespace DiceRPG.ServiceModel
{
    /// <summary>
    /// Marsaglia's 32-bit xorshift generator. Seed is the generator state: each Random call moves
    /// it on, so the same seed always gives the same sequence.
    /// </summary>
    public class XORShiftRNG
    {
        // Xorshift never leaves the zero state, so a zero seed starts from this value instead.
        private const uint ZeroSeedState = 2463534242u;

        public XORShiftRNG()
        {
            Seed = (uint)System.Random.Shared.Next();
        }

        public uint Seed { get; set; }

        /// <summary>
        /// Returns a number from 0 to max - 1.
        /// </summary>
        public int Random(int max)
        {
            uint state = Seed == 0 ? ZeroSeedState : Seed;
            state ^= state << 13;
            state ^= state >> 17;
            state ^= state << 5;
            Seed = state;
            return (int)(state % (uint)max);
        }
    }
}
