namespace TestingComponent.Models
{
    /// <summary>
    /// A sort choice given with a menu pick; its filter tag goes along with the chosen chapter.
    /// </summary>
    public class SortModel
    {
        public object filterTag { get; set; }
    }
}
