/*
 * Selects the element of a given rank by repeatedly partitioning the list in place around a pivot
 * and keeping only the side that holds that rank; both median helpers build on this selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.LightWeightModel.Utils
{
	/// <summary>
	/// Finder medianen i en liste via quickselect.
	/// 
	/// Defineret som NthOrderStatistic, og udvidet rundt alle de væsentlige steder.
	/// </summary>
	public static class MedianCalculator
	{
		/// <summary>
		/// For [3,1,2] with pivot 2, the 1 moves to the front and the pivot goes to index 1, which
		/// is returned.
		/// </summary>
		private static int Partition<T>(this IList<T> list, int start, int end, Random rnd = null) where T : IComparable<T>
		{
			if (rnd != null)
				list.Swap(end, rnd.Next(start, end + 1));

			var pivot = list[end];
			var lastLow = start - 1;

			for (var i = start; i < end; i++)
			{
				if (list[i].CompareTo(pivot) <= 0)
					list.Swap(i, ++lastLow);
			}

			list.Swap(end, ++lastLow);
			return lastLow;
		}

		public static T NthOrderStatistic<T>(this IList<T> list, int n, Random rnd = null) where T : IComparable<T>
		{
			return NthOrderStatistic(list, n, 0, list.Count - 1, rnd);
		}

		/// <summary>
		/// The caller's list is reordered; n must be a valid index of a nonempty list.
		/// </summary>
		private static T NthOrderStatistic<T>(this IList<T> list, int n, int start, int end, Random rnd) where T : IComparable<T>
		{
			while (true)
			{
				var pivotIndex = list.Partition(start, end, rnd);
				if (pivotIndex == n)
					return list[pivotIndex];

				if (n < pivotIndex)
					end = pivotIndex - 1;
				else
					start = pivotIndex + 1;
			}
		}

		public static void Swap<T>(this IList<T> list, int i, int j)
		{
			if (i == j)
				return;

			var temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}

		public static T Median<T>(this IList<T> list) where T : IComparable<T>
		{
			// For an even count this gives the lower middle, e.g. rank 1 of 4.
			return list.NthOrderStatistic((list.Count - 1) / 2);
		}

		public static double Median<T>(this IEnumerable<T> sequence, Func<T, double> getValue)
		{
			var list = sequence.Select(getValue).ToList();
			var mid = (list.Count - 1) / 2;
			return list.NthOrderStatistic(mid);
		}
	}
}
