/*
 * Wraps one chapter of testing types together with its question-answering attempts and derives
 * pass statistics for binding. The passed count, the percentage and its text are computed from
 * Attempts on every read. Only assigning a whole new list notifies listeners of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CommunicationsClasses.Contracts;
using CustomWpfControls;

namespace TestingComponent.Controllers
{
    public class ChapterDetails : BaseModel
    {
        #region Private Members 
        private List<QuestionAnsweringAttempt> attempts;
        #endregion Private Members

        #region .ctor
        public ChapterDetails(TestingTypeComm chapter)
        {
            Chapter = chapter;
            Attempts = new List<QuestionAnsweringAttempt>();
        }
        #endregion .ctor

        #region Public Properties 
        public TestingTypeComm Chapter { get; set; }

        public List<QuestionAnsweringAttempt> Attempts
        {
            get
            {
                return attempts;
            }
            set
            {
                // Adding attempts to the existing list raises no notification, so bound
                // percentages refresh only when a new list is assigned.
                attempts = value;

                RaisePropertyChanged(() => this.PassedCount);
                RaisePropertyChanged("Percentage");
                RaisePropertyChanged("PersentageString");
            }
        }

        public int PassedCount
        {
            get { return Attempts.Count(a => a.IsPassed); }
        }

        /// <summary>The passed share of the attempted questions, in whole percent.</summary>
        public int Percentage
        {
            // Integer division truncates: 2 passed of 3 gives 200 / 3 = 66. An empty list returns
            // 0 instead of dividing by zero.
            get { return Attempts.Count == 0 ? 0 : PassedCount * 100 / Attempts.Count; }
        }

        public string PersentageString
        {
            get { return Percentage + "%"; }
        }
        #endregion Public Properties
    }
}
