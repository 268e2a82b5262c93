using System.Collections.Generic;
using FenneDor.Globals;

namespace FenneDor.Utils
{
    class ListUtils<T>
    {
        /// <summary>
        /// Moves the item at changedPos to its sorted place, assuming every other item is already
        /// ordered by comparer, and returns the new index. It throws if changedPos is out of range.
        /// </summary>
        public static int ReSort(List<T> instrList, int changedPos, IComparer<T> comparer)
        {
            int ind = -1;

            T movedItem = instrList[changedPos];
            
            instrList.RemoveAt(changedPos); 

            // After removal a one-item list is empty, so the item simply goes back at 0.
            if (instrList.Count == 0)
            {
                instrList.Insert(0, movedItem);
                return 0;
            }

            int index = BinarySearch(instrList, movedItem, comparer);            

            T neighbour = instrList[index];
            // BinarySearch returns a neighbour rather than an exact slot, so the item is inserted
            // after it when it is larger. For example, with [1,3,5] and value 4, the search gives
            // index 2 (5), and 4 < 5 gives insert index 2.
            int comparison = comparer.Compare(movedItem, neighbour);
            if (comparison > 0)
                ind = index + 1;
            else
                ind = index;
           
            instrList.Insert(ind, movedItem);
            return ind;
        }

        /// <summary>
        /// Returns the index of an equal item or the position where the search closed; the list
        /// must be non-empty.
        /// </summary>
        private static int BinarySearch(List<T> instrList, T value, IComparer<T> comparer)
        {
            int lo = 0;
            int hi = instrList.Count - 1;
            while (lo < hi)
            {
                // (lo+hi)/2 could overflow only for counts near int.MaxValue.
                int mid = (lo + hi) / 2;
                int result = comparer.Compare(instrList[mid], value);
                if (result > 0)
                    hi = mid - 1;
                else if (result < 0)
                    lo = mid + 1;
                else
                    return mid;               
                
            }            
            // When lo equals hi the item at lo is not compared inside the loop, so the caller
            // compares it instead.
            return lo;
        }
    }
}
