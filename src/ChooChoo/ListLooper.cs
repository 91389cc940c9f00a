/*
 * Returns list items one per Next call in one of three orders, keeping the last position returned
 * in index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo
{
    public class ListLooper<T>
    {
        public enum LoopType
        {
            OneWayForward,
            Loop,
            Random
        }

        private readonly List<T> list;
        private readonly LoopType loopType;
        /// <summary>
        /// Starts at -1 so the first forward or looping call returns element 0.
        /// </summary>
        private int index = -1;

        public ListLooper(List<T> list, LoopType loopType)
        {
            this.list = list;
            this.loopType = loopType;
        }

        public T Next()
        {
            switch (loopType)
            {
                case LoopType.OneWayForward:
                    // Stops at the last element and keeps returning it: for 3 items it gives 0, 1,
                    // 2, 2.
                    index = Mathf.Min(index + 1, list.Count - 1);
                    break;
                case LoopType.Loop:
                    // Wraps back to the start: for 3 items it gives 0, 1, 2, 0.
                    index = (index + 1) % list.Count;
                    break;
                default:
                    // Unity's integer Range excludes its upper bound, so this gives an index from
                    // 0 to Count-1; repeats can occur.
                    index = Random.Range(0, list.Count);
                    break;
            }

            return list[index];
        }
    }
}
