/*
 * Contract for an object that validates itself and reports validity and error text.
 */
namespace CustomWpfControls.Classes
{
    public interface ISelfValidating
    {
        bool IsValid { get; }

        void Validate();

        string ErrorText { get; }
    }
}
