using System;
using System.Collections.Generic;

using System.Linq;

using CommunicationsClasses.Others;


namespace CommunicationsClasses.Contracts
{    

    [NetDataContract]
    public class TicketState
    {
        public TicketState() {  }
        /// <summary>
        /// Ticket state - can(ticket is opened for the student), failed, passed.
        /// </summary>
        public TestStates State { get; set; }

        /// <summary>
        /// State of questions in a ticket
        /// </summary>
        public List<QuestionStateComm> QuestionsState { get; set; }
        /// <summary>
        /// Time spent by the student or teacher on this ticket
        /// Teacher can give student more time using this property (not default time)
        /// </summary>
        public TimeSpan SpentTime { get; set; }
       
        /// <summary>
        /// If there is not default - not act as a limit to answering ticket. 
        /// </summary>
        public TimeSpan DefaultTime { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int CurrentQuestionIndex { get; set; }
        /// <summary>
        /// Ticket number. Individual between all tickets.
        /// </summary>
        public string TicketNumber { get; set; }
        /// <summary>
        /// Current question of this ticket.
        /// </summary>
        public QuestionComm CurrentQuestion { get; set; }
        /// <summary>
        /// Returns current question state
        /// </summary>
        /// <returns></returns>
        public QuestionStateComm GetCurrentQuestionState()
        {            
                // Throws if QuestionsState is null or CurrentQuestionIndex is outside the list;
                // callers must keep the index in range.
                return QuestionsState[CurrentQuestionIndex];            
        }
        /// <summary>
        /// Is time (if there is limit at all) for current ticket is up?
        /// </summary>
        public bool IsTimeIsUp
        {
            get
            {
                // A zero DefaultTime means no limit, so time is never up; otherwise up once
                // SpentTime reaches the limit, e.g. 10 of 10 minutes.
                return SpentTime >= DefaultTime && DefaultTime != TimeSpan.Zero;
            }
        }
        /// <summary>
        /// Balls for test
        /// </summary>
        public decimal Score
        {
            get
            {
                decimal res = default(decimal);

                // Any failure, such as a null list, an empty SortOrder dividing by zero, or zero
                // complexity, is swallowed and leaves the score at 0.
                try
                {
                    // Sum of all question weights, used to normalise each correct answer's share
                    // of the score.
                    decimal complexity = QuestionsState.Sum(d => d.ErrorWeight);

                    // Only a ticket flagged Passed earns points; any other state scores zero.
                    if (State.HasFlag(TestStates.Passed))
                    {
                        // Each correct question adds weight/complexity times 10, so all correct
                        // gives 10. Example: weights 1/2 and 1/4, complexity 3/4; only the first
                        // correct gives (1/2)/(3/4)*10 ≈ 6.67.
                        res = QuestionsState.Sum(state =>
                        {
                            if (state.State != QuestionStates.Correct)
                                return 0;
                            else
                                return (state.ErrorWeight / complexity) * 10;
                        });
                    }
                }
                catch (Exception)
                {
                }

                return res;                  
            }
        }
        public bool Equals(TicketState other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.State, State) && Utils.IsArraysEquals(other.QuestionsState, QuestionsState) && other.DefaultTime.Equals(DefaultTime) && other.CurrentQuestionIndex == CurrentQuestionIndex;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != (typeof(TicketState))) return false;
            return Equals((TicketState)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((((State.GetHashCode() * 397) ^ (QuestionsState != null ? QuestionsState.Count : 0)) * 397) ^ DefaultTime.GetHashCode()) * 397 ^ CurrentQuestionIndex;
            }
        }
    }
}
