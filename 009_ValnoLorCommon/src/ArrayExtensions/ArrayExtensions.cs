using System;

namespace ValnoLor.Common.ArrayExtensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Executes the <paramref name="action"/> for each element of the <paramref name="array"/>
        /// </summary>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // LongLength is 0 when any dimension is empty; without this check, the do-while would
            // still call action once.
            if (array.LongLength == 0) return;
            ArrayTraverse walker = new ArrayTraverse(array);
            do action(array, walker.Position);
            while (walker.Step());
        }
    }
}
