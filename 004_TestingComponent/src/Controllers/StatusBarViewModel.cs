/*
 * Backs the status bar view: the constructor binds the view to this model and subscribes to the
 * communication controller's connection event, whose handler pushes the new Connected value into
 * IsConnected. StatusMessage is built anew on each read from the server address, the local
 * addresses and the app version, and every message and connection setter re-notifies it.
 */
using System;
using System.Linq;
using CustomWpfControls;
using TestingComponent.Classes;
using CommunicationsClasses.Others;
using TestingComponent.Views;
using System.Windows.Threading;

namespace TestingComponent.Controllers
{
    public class StatusBarViewModel : BaseControllerViewModel
    {
        private readonly StatusBarView _view;
        private readonly ICommunicationController _communicationController;

        private String _contextMessage;
        private String _globalMessage;
        private bool _connected;
		private string _ip;

        public StatusBarViewModel(StatusBarView view, ICommunicationController communicationController)
        {
            _view = view;
            _communicationController = communicationController;
            // The sender is cast to ICommunicationController, so the event has to be raised with
            // that controller as its sender.
            _communicationController.NetworkConnectionChanged += (s, a) => ChangeConnectedStatus(((ICommunicationController)s).Connected);
            _view.DataContext = this;
        }

        public void ChangeConnectedStatus(bool value)
        {
            // Sets IsConnected through the dispatcher at background priority, then sets it a
            // second time on the calling thread.
            Dispatcher.Invoke(DispatcherPriority.Background, (System.Threading.ThreadStart)(() => IsConnected = value));
            IsConnected = value;
        }

		public void SetText(String textToSet)
        {
			ContextMessage = textToSet;
        }

		public void SetGlobalText(String textToSet)
		{
			GlobalMessage = textToSet;
		}

        public String ContextMessage { get { return _contextMessage; } set { _contextMessage = value; RaisePropertyChanged(() => ContextMessage); RaisePropertyChanged(() => StatusMessage); } }

		public String GlobalMessage { get { return _globalMessage; } set { _globalMessage = value; RaisePropertyChanged(() => GlobalMessage); RaisePropertyChanged(() => StatusMessage); } }

        public bool IsConnected { get { return _connected; } set { _connected = value; RaisePropertyChanged(() => IsConnected); RaisePropertyChanged(() => StatusMessage); } }

        public String StatusMessage { get { return String.Format("Сервер: {0} Адрес: {1} Версия: {2}", Utils.GetServerIp(), CurrentIp, Utils.AppVersion); } }

       	/// <summary>
       	/// The local addresses are joined with semicolons on the first read and cached in _ip, so
       	/// later address changes never appear.
       	/// </summary>
       	public String CurrentIp { get { return _ip ?? (_ip = String.Join(";", Utils.GetIps())); } }
	}
}
