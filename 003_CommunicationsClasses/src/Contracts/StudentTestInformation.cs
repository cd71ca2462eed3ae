using System;
using System.IO;
using System.Threading;

using System.Runtime.Serialization;
using System.Collections.Generic;


using CommunicationsClasses.Others;


namespace CommunicationsClasses.Contracts
{
    /// <summary>
    /// Represents information about Test, used for transering to Student
    /// </summary>
    [NetDataContract]
    [System.Diagnostics.DebuggerDisplay("{StudentTestId}")]
    public class StudentTestInformation
    {
        /// <summary>
        /// Shared across all instances; every construction, including deserialization that runs
        /// this constructor, takes the next number.
        /// </summary>
        static int NextUpdateId;
        public StudentTestInformation()
        {
            // Interlocked keeps the counter unique when records are created on several threads at
            // once.
            UpdateId = Interlocked.Increment(ref NextUpdateId);
            AllQuestionsState = new SerializableDictionary<int, QuestionStates>();  
            QuestionsInGroup = new Dictionary<int, QuestionStates>();

        }

        /// <summary>
        /// Gets or sets than teacher update test time or make others actions, than student. History version
        /// </summary>
        public int UpdateId
        {
            get; private set;

        }

        /// <summary>
        /// Gets or sets the Id of test.(student id and test name)
        /// </summary>
        public StudentTestId StudentTestId { get; set; }
        /// <summary>
        /// Gets or sets the Theme of test. Thematic name of all this block
        /// </summary>
        public TestingTypeComm Theme { get; set; }
        /// <summary>
        /// Gets or sets the State of test. Excludes when order was to start and when test finished (test- Started and test - Finished)
        /// </summary>
        public TestStates State { get; set; }

        
        
        /// <summary>
        /// Test questions fo student 
        /// </summary>
        public TicketState[] TicketsState { get; set; }

        int currentTicketIndex;
        /// <summary>
        /// Gets or sets index of current answering ticket.
        /// </summary>
        public int CurrentTicketIndex
        {
            get { return currentTicketIndex; }
            set { currentTicketIndex = value; }


        }
        /// <summary>
        /// Gets or sets current Ticket for answering
        /// </summary>
        /// <returns></returns>
        public TicketState GetCurrentTicketState()
        {
            // An index outside the ticket array yields null instead of throwing; a null
            // TicketsState still throws here.
            if (TicketsState.Length > CurrentTicketIndex && CurrentTicketIndex >= 0) 
                return TicketsState[CurrentTicketIndex];
            else
                return null;
        }

        /// <summary>
        /// QuestionsState in group. Key - group ID, Value - QuestionState
        /// </summary>
        public Dictionary<int, QuestionStates> QuestionsInGroup { get; set; }

        /// <summary>
        /// All questions of the test. Using for student editing ticket.( Client - StudentAnswering)
        /// </summary>
        public SerializableDictionary<int, QuestionStates> AllQuestionsState { get; set; }

        public DateTime FinishDate { get; set; }

        public bool Equals(StudentTestInformation other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // UpdateId, FinishDate and both question dictionaries are left out, so two versions
            // differing only there compare equal.
            return
                   Equals(other.StudentTestId, StudentTestId) && Equals(other.Theme, Theme) && Equals(other.State, State) && Utils.IsArraysEquals(other.TicketsState, TicketsState) && other.currentTicketIndex == currentTicketIndex;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != (typeof(StudentTestInformation))) return false;
            return Equals((StudentTestInformation)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiply-by-397 and xor mixing of the same fields Equals uses; unchecked lets
                // the products wrap instead of overflowing.
                int res = ((((StudentTestId != null ? StudentTestId.GetHashCode() : 0) * 397) ^ (Theme != null ? Theme.GetHashCode() : 0)) * 397) ^ State.GetHashCode();
                // The tickets count by their number, as Equals compares the arrays element by element.
                res = res * 397 ^ (TicketsState != null ? TicketsState.Length : 0);
                res = res * 397 ^ CurrentTicketIndex;
                return res;
            }
        }

        /// <summary>
        /// Deep copy through a serialize-and-read round trip, so the clone shares no ticket or
        /// question objects with this record.
        /// </summary>
        public StudentTestInformation Clone()
        {
            StudentTestInformation resInfo = null;

            DataContractSerializer dcs = new DataContractSerializer(this.GetType());
            MemoryStream ms = new MemoryStream();
            try
            {
                dcs.WriteObject(ms, this);
                // The stream must be rewound after writing, or ReadObject would start at the end
                // and find no data.
                ms.Seek(0, SeekOrigin.Begin);
                // The round trip may run this type's constructor logic differently from new, so do
                // not assume the clone gets a fresh UpdateId.
                resInfo = dcs.ReadObject(ms) as StudentTestInformation;
            }
            finally
            {
                if (ms != null)
                    ms.Dispose();
            }

            return resInfo;
        }

    }
}
