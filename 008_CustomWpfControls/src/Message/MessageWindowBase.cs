/*
 * A base window for message dialogs that turns keystrokes into close requests. Key-down of Escape,
 * of any key added through SetAdditionalEscapeKeys, or of Return sets a flag, and only the
 * matching key-up then invokes the NeedClose delegate. A key-up with no matching key-down seen by
 * this window does nothing, such as the release of the key that opened it. The same holds when
 * another key was pressed in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomWpfControls.Message
{
	public class MessageWindowBase : Window, IMessageWindowBase
	{
		public Action NeedClose;

		List<Key> _escapeKeys;

		public MessageWindowBase()
		{
			this._escapeKeys = new List<Key>();
			this.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(Window_PreviewKeyUp);
			this.PreviewKeyDown += MessageWindowBase_PreviewKeyDown;
		}

		bool _escapeKeyDown;
		public bool EnterPressed;

		private void MessageWindowBase_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Marking the key-down handled stops controls inside the dialog from receiving it.
			if (e.Key == Key.Escape || _escapeKeys.Contains(e.Key))
			{
				_escapeKeyDown = true;
				e.Handled = true;
			}
			else
			{
				_escapeKeyDown = false;
			}

			if (e.Key == Key.Return)
			{
				EnterPressed = true;
				e.Handled = true;
			}
			else
			{
				EnterPressed = false;
			}
		}

		public void SetAdditionalEscapeKeys(params Key[] keys)
		{
			if (keys != null)
			{
				foreach (var key in keys)
				{
					_escapeKeys.Add(key);
				}
			}
		}


		private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (_escapeKeyDown)
			{
				if (e.Key == Key.Escape || _escapeKeys.Contains(e.Key))
				{
					// EscapeKeyPressed runs before NeedClose, so a derived class learns which key
					// closed the window.
					EscapeKeyPressed(e.Key);
					NeedClose();
					e.Handled = true;
				}
			}

			if (EnterPressed)
			{

				if (e.Key == Key.Return)
				{
					NeedClose();
					e.Handled = true;
				}
			}
		}

		protected virtual void EscapeKeyPressed(Key key)
		{
			
		}

		public virtual void SetChild(UIElement child)
		{
		}
	}
}
