namespace CustomWpfControls.Classes
{
    /// <summary>
    /// An option that can be checked (004's InitPracticeItem.Items, CheckedItemChangeRoutedEventArgs.Item).
    /// </summary>
    public class CheckItem : BaseModel
    {
    }
}
