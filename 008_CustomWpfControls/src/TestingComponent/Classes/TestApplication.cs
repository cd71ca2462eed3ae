/*
 * Static front end for the test UI's modal dialogs, loading indicator and full-screen mode, all
 * acting on the main window stored in TestWindow, which must be set first. Every dialog goes
 * through ShowMessageDialog, which makes the main window its owner, blurs that window while
 * dialogs are open and lets the dialog close itself through CloseOpenedDialog. Full-screen
 * switching saves the window's style, resize mode and state and restores them on switching off.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CommunicationsClasses.Others;
using CustomWpfControls;
using CustomWpfControls.Classes;
using CustomWpfControls.Html;
using CustomWpfControls.Message;
using Application=System.Windows.Forms.Application;
using Extensions=CommunicationsClasses.Others.Extensions;

namespace TestingComponent.Classes
{
	public class TestApplication
	{
		#region Глобальные переменные

		private const int _blurValue = 15;
		/// <summary>
		/// Count of dialogs open through ShowMessageDialog; the blur goes on when it leaves 0 and
		/// off when it returns to 0.
		/// </summary>
		private static int _blurCount;
		/// <summary>
		/// Cast to Window wherever a real window is needed, so the object must be a Window as well
		/// as an IMainWindow.
		/// </summary>
		public static IMainWindow TestWindow;
		public static bool IsFullScreen;
		/// <summary>
		/// Most recently shown dialog; a nested dialog replaces the outer one, so CloseOpenedDialog
		/// closes the innermost.
		/// </summary>
		private static MessageWindowBase openedDlg;
		private static WindowStyle prevStyle;
		private static ResizeMode prevResizeMode;
		private static WindowState prevState;
		private static bool? _canDoFullScreen;

		#endregion

		public static bool ShowMessageDialog( MessageWindowBase dlg )
		{
			openedDlg = dlg;
			dlg.Owner = (Window) TestWindow;
			dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

			SetBlur();

			// The dialog calls NeedClose, as from a cancel button, to close through
			// CloseOpenedDialog, which also re-enables and refocuses the main window.
			dlg.NeedClose = CloseOpenedDialog;
			// Blocks until the dialog closes; a null result counts as false.
			var result = dlg.ShowDialog() ?? false;
			RemoveBlur();

			dlg.Owner = null;
			dlg.NeedClose = null;

			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();

			return result;
		}

		private static void RemoveBlur()
		{
			// Example with a nested dialog: 0→1 blurs, then 1→2; the inner close gives 1 and the
			// blur stays, and the outer close gives 0 and clears it.
			_blurCount--;
			if (_blurCount == 0)
			{
				TestWindow.SetBlur( 0 );
			}
		}

		private static void SetBlur()
		{
			if (_blurCount == 0)
			{
				TestWindow.SetBlur( _blurValue );
			}
			_blurCount++;
		}

		public static void CloseOpenedDialog()
		{
			if (openedDlg == null)
			{
				return;
			}
			((Window) TestWindow).IsEnabled = true;
			Keyboard.Focus( (IInputElement) TestWindow );
			((Window) TestWindow).Focus();

			openedDlg.Close();
		}

		#region Показ контела с ПДД и инструкцией

		/// <summary>
		/// Показать окно с ПДД или комментарием. Если ПДД нет или
		/// комменатрия нет, то показать второе.
		/// </summary>
		/// <param name="items">ПДД</param>
		/// <param name="comment">Комментарий</param>
		/// <param name="pddFirst">Приоритет показа</param>
		public static void ShowPddOrComment(List<string> items, string comment, bool pddFirst)
		{

			// Удаление пустых объектов
			for( int i = 0; i < items.Count; i++)
			{
				if(string.IsNullOrEmpty(items[i]))
				{
					items.RemoveAt(i);
					// Steps back so the element shifted into slot i is checked too; the caller's
					// list is changed in place. Example: ["a", "", "b"] drops index 1, i returns
					// to 0, then "b" is checked at index 1.
					i--;
				}
			}

			bool hasPdd = !items.IsNullOrEmpty() && !items.All(string.IsNullOrEmpty);
			bool hasComment = !string.IsNullOrEmpty(comment);

			// The preferred content is shown if present, otherwise the other one; the key is F1
			// when reference content is preferred and F2 otherwise. If both are empty, the
			// fallback call returns and nothing appears.
			if(pddFirst)
			{
				if(hasPdd)
				{
					ShowPdd( items, Key.F1 );
				}
				else
				{
					ShowComment( comment, Key.F1 );
				}
			} 
			else
			{
				if(hasComment)
				{
					ShowComment(comment, Key.F2);
				} else
				{
					ShowPdd(items, Key.F2);
				}
			}
		}



		/// <summary>
		/// Открытие окна с комментарием
		/// </summary>
		public static void ShowComment( string comment, Key? newKey = null )
		{
			if (string.IsNullOrEmpty( comment ))
			{
				return;
			}
			var html = PddDownloader.GetComments( comment );
			ShowHtml( html, newKey ?? Key.F2 );
		}

		public static void ShowPdd( List<string> items, Key? newKey = null )
		{
			if (items.IsNullOrEmpty() || items.All( n => string.IsNullOrEmpty( n ) ) )
			{
				return;
			}

			var html = PddDownloader.GetHtmlForItems( items );
			ShowHtml( html, newKey ?? Key.F1 );
		}

		private static void ShowHtml( string html, Key escKey )
		{
			try
			{
				#region Параметры открываемого окна

				var dlg = new MessageWindow();
				dlg.SetAdditionalEscapeKeys( new[] { escKey } );

				var control = new BrowserControl();
				var model = new BrowserModelView {HtmlText = html};
				control.DataContext = model;

				dlg.AllowsTransparency = false;
				dlg.SetChild( control );
				#endregion
				ShowMessageDialog( dlg );
			}
			catch (System.Exception e)
			{
				// Failures while building or showing the window are logged and swallowed, so
				// callers get no exception.
				Log.WriteException( e );
			}
		}
		#endregion

		#region Окно сообщения

		/// <summary>
		/// Показать диалог сообщения
		/// </summary>
		/// <param name="message"> Само сообщение </param>
		public static void ShowMessageBox( string message )
		{
			ShowMessageBox( string.Empty, message );
		}

		/// <summary>
		/// Показать диалог сообщения
		/// </summary>
		/// <param name="title"> Заголовок </param>
		/// <param name="message"> Само сообщение </param>
		public static void ShowMessageBox( string title, string message )
		{
			IMessageBoxWindow dlg;
			// Both window types must implement IMessageBoxWindow and derive from MessageWindowBase
			// for the cast below.
			if (!GlobalSettings.IsChildrenApp)
			{
				dlg = new CustomWpfControls.Message.MessageBoxWindow();
			}
			else
			{
				dlg = new CustomWpfControls.MessageBoxWindow();
			}
			dlg.SetAdditionalEscapeKeys( new[] { Key.Return } );
			dlg.SetMessage( title, message );
			ShowMessageDialog( (MessageWindowBase) dlg );
		}
		#endregion

		#region Окно с выпдающим списком

		/// <summary>
		/// Показать диалог выбора значения
		/// </summary>
		/// <param name="title"> Заголовок </param>
		/// <param name="source"> Источник данных для выпадающего списка </param>
		public static T ShowSelectValueWindow<T>( string title, IEnumerable<T> source ) where T : class
		{
			var dlg = new SelectValueWindow();
			dlg.SetMessage( title );
			dlg.SetSource( source );
			ShowMessageDialog( dlg );
			return dlg.SelectedValue as T;
		}
		#endregion

		/// <summary>
		/// Окно с сохранением сеанса
		/// </summary>
		public static DialogResults ShowSaveDialog( string title = null )
		{
			var dlg = new SaveMessageWindow();
			if ( title != null )
			{
				dlg.SetTitle( title );
			}
			ShowMessageDialog( dlg );
			return dlg.DialogWorkResult;
		}

		/// <summary>
		/// Диалог с вопросом
		/// </summary>
		/// <returns></returns>
		public static DialogResults AskConfirmation( string message, string title = null )
		{
			var dlg = new ConfirmationWindow();

			dlg.SetMessage( title, message );
			ShowMessageDialog( dlg );
			// Pressing Enter counts as Yes, overriding the result the dialog recorded.
			if (dlg.EnterPressed)
			{
				dlg.DialogWorkResult = DialogResults.Yes;
			}

			return dlg.DialogWorkResult;
		}


		/// <summary>
		///  Показ индикатора ожидания
		///  Используется для вызова меодана из TestUI,
		///  когда используются внешние окна
		/// </summary>
		public static void StartLongRenderingOperation()
		{
			TestWindow.ShowLoadingMessage( true );
			// Pumps pending Windows messages so the loading message can appear before the caller's
			// long work blocks the thread.
			Application.DoEvents();
		}

		/// <summary>
		///  Досрочное закрытие индикатора ожидания
		///  Используется для вызова меодана из TestUI,
		///  когда используются внешние окна
		/// </summary>
		public static void WaitEndLongRendering()
		{
			((Window) TestWindow).Dispatcher.BeginInvoke( DispatcherPriority.Loaded, new System.Action( () =>
			{
				// Runs at Loaded priority, below Render, so the indicator hides only after pending
				// layout and render work has run.
				TestWindow.ShowLoadingMessage( false );
			} ) );
		}

		public static bool CanDoFullScreen
		{
			get
			{
				if (GlobalSettings.ForceUseFullScreen)
				{
					return true;
				}
				if (_canDoFullScreen == null)
				{
					// Read once and cached; an absent or empty value means false, and anything but
					// a case-insensitive "false" means true, so "False" gives false while "yes" or
					// "0" gives true.
					string s = System.Configuration.ConfigurationManager.AppSettings.Get( "UseFullScreen" );
					if ( string.IsNullOrEmpty( s ) )
					{
						_canDoFullScreen = false;
					}
					else
					{
						_canDoFullScreen = !s.ToLower().Equals( "false" );
					}
				}
				return _canDoFullScreen.Value;
			}
		}

		/// <summary>
		/// Включить/выключить полноэкранный режим
		/// </summary>
		/// <param name="on">Включить (True) или Выключить (False)</param>
		public static void SetFullscreenOnOff( bool on )
		{
			// Unless full screen is forced, nothing happens in stand-alone mode or when the config
			// disallows full screen, and this blocks switching off too.
			if (!GlobalSettings.ForceUseFullScreen)
			{
				if (GlobalSettings.IsStandAlone || !CanDoFullScreen)
				{
					return;
				}
			}
			var wnd = (Window) TestWindow;

			if ( on )
			{
				CloseOpenedDialog();

				// Saved here so that switching off restores them; a repeat call while full screen
				// keeps the values saved first.
				if (!IsFullScreen)
				{
					prevStyle = wnd.WindowStyle;
					prevResizeMode = wnd.ResizeMode;
					prevState = wnd.WindowState;
				}

				wnd.Topmost = true;
				wnd.ResizeMode = ResizeMode.NoResize;
				wnd.WindowStyle = WindowStyle.None;
				wnd.WindowState = WindowState.Maximized;
				wnd.Focus();
				IsFullScreen = true;
			}
			else if (IsFullScreen)
			{
				// Restores what the first switch on saved; switching off while not full screen
				// does nothing.
				wnd.ResizeMode = prevResizeMode;
				wnd.WindowStyle = prevStyle;
				wnd.WindowState = prevState;
				wnd.Topmost = false;
				wnd.Focus();
				IsFullScreen = false;
			}
		}
	}
}
