/*
 * Lists the results a message dialog can return: OK, Yes, No, Cancel.
 */
namespace CustomWpfControls.Message
{
    public enum DialogResults
    {
        OK,
        Yes,
        No,
        Cancel
    }
}
