/*
 * The base interface adds extra escape keys; the internal message box interface also sets title
 * and message.
 */
using System.Windows.Input;

namespace CustomWpfControls.Message
{
    public interface IMessageWindowBase
    {
        void SetAdditionalEscapeKeys(params Key[] keys);
    }

    internal interface IMessageBoxWindow : IMessageWindowBase
    {
        void SetMessage(string title, string message);
    }
}
