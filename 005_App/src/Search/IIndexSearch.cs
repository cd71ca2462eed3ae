/*
 * Declares finding an int index from a test number and question ids.
 */
using System.Collections.Generic;

namespace Search
{
    interface IIndexSearch
    {
        int FindIndex(int testNumber, List<int> questionIds);
    }
}
