/*
 * Wraps a ticket for display with its number as Index, correct and wrong flags, and a progress
 * value whose setter also notifies IsVisible and IsWrong.
 */
using System;
using CommunicationsClasses.Contracts;
using CustomWpfControls;

namespace TestingComponent.Controllers
{
    public class TicketInfo : BaseModel
    {
        #region .ctor
        public TicketInfo(CatTicketComm ticket)
        {
            Ticket = ticket;
        }
        #endregion .ctor

        #region Public Properties 
        public CatTicketComm Ticket { get; set; }

        /// <summary>
        /// Reads through Ticket on every access, so it reflects whatever ticket is currently
        /// assigned.
        /// </summary>
        public int Index { get { return Ticket.Number; } }

        /// <summary>
        /// Setting either flag raises no notification. A change to IsWrong reaches bindings only
        /// when Progress is next set.
        /// </summary>
        public bool IsCorrect { get; set; }
        public bool IsWrong { get; set; }

        private int _completedPercent;
        public int Progress
        {
            get
            {
                return _completedPercent;
            }
            set
            {
                _completedPercent = value;
                RaisePropertyChanged(() => this.Progress);
                RaisePropertyChanged(() => this.IsVisible);
                RaisePropertyChanged(() => this.IsWrong);
            }
        }

        public bool IsVisible
        {
            get
            {
                // Progress of zero or below keeps the ticket hidden.
                return Progress > 0;
            }
        }
        #endregion Public Properties
    }
}
