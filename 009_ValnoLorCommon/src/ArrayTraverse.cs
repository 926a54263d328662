namespace ValnoLor.Common
{
    /// <summary>
    /// Walks the index positions of an array of any rank, last dimension fastest.
    /// </summary>
    public class ArrayTraverse
    {
        private readonly int[] maxLengths;

        public ArrayTraverse(System.Array array)
        {
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; i++)
                maxLengths[i] = array.GetLength(i) - 1;
            Position = new int[array.Rank];
        }

        public int[] Position;

        /// <summary>
        /// Moves to the next position; false once every position has been visited.
        /// </summary>
        public bool Step()
        {
            for (int i = Position.Length - 1; i >= 0; i--)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = i + 1; j < Position.Length; j++)
                        Position[j] = 0;
                    return true;
                }
            }
            return false;
        }
    }
}
