/*
 * Index search that picks a position through Randomize.Next and ignores both arguments' values.
 */
using System.Collections.Generic;
using CommunicationsClasses.Others;
using Search;

namespace RandomPicks
{
    internal class RandomPicker : IIndexSearch
    {
        public RandomPicker()
        {
        }

        public int FindIndex(int testNumber, List<int> questionIds)
        {
            return Randomize.Next(questionIds.Count);
        }
    }
}
