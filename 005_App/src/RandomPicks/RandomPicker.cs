using Search;

namespace RandomPicks
{
    internal class RandomPicker : IIndexSearch
    {
        /// <summary>
        /// The constructor sets no state.
        /// </summary>
        public RandomPicker()
        {
        }
    }
}
